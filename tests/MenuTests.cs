using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void BotLevelTogglesFollowTheStoredLevel()
    {
        ManagerCorevalue.Instance.m_levelbot = 2;
        Run("UIMenu.ShowGroup Offline");
        UIBotlevel level = Find<UIBotlevel>();
        Assert.True(level.m_togleNomal.isOn);
        Assert.False(level.m_togleeasy.isOn || level.m_togleHard.isOn);
        Run("UIBotlevel.ChangeLevelBotHard");
        Assert.Equal(3, ManagerCorevalue.Instance.m_levelbot);
    }
}
