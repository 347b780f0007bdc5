/*
 * Drives the menu scene to check the name prompt, the gold and name labels, group switching and
 * button highlights, rating and quitting, the profile and level bar, settings and music volume,
 * bot level, the shop, the rate prompt and the switch to offline play. Tests restart the scene
 * with Host.Start to check what PlayerPrefs keep across launches. Where an outcome is random,
 * UnityEngine.Random is seeded before the restart so it repeats.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void NamePromptSavesTheTypedNameOrAPlayerNumber()
    {
        // OK with nothing typed saves a Player-plus-digits name. A restart with prefs kept skips
        // the prompt, and deleting the prefs file brings it back for a typed name.
        Assert.True(Active("InputName"));
        Run("UIInputnamePlayer.OK InputName");
        Assert.Matches("^Player [0-9]+$", Label("NamePlayer"));
        Assert.Equal(Label("NamePlayer"), PlayerPrefs.GetString("NamePlayer"));
        Assert.False(Active("InputName"));

        m_host = Host.Start();
        Assert.False(Active("InputName"));
        System.IO.File.Delete(PrefsFile);
        m_host = Host.Start();
        Run("type m_InputName Bob", "UIInputnamePlayer.OK InputName");
        Assert.Equal("Bob", Label("NamePlayer"));
        Assert.Equal("Bob", PlayerPrefs.GetString("NamePlayer"));
    }

    [Fact]
    public void MenuShowsGoldAndNameAndTheReconnectPanelOnReturn()
    {
        // Saved before the restart so the new host reads this gold and name.
        PlayerPrefs.SetInt("Gold", 250);
        PlayerPrefs.SetString("NamePlayer", "Ann");
        PlayerPrefs.Save();
        m_host = Host.Start();
        Assert.Equal("250", Label("Gold"));
        Assert.Equal("Ann", Label("NamePlayer"));
        Assert.True(Active("Online"));
        Assert.False(Active("m_groupldcroom"));

        // Imitates coming back from a match. With the exit and offline flags set, re-enabling the
        // menu resets time to 1 and shows the reconnect panel, while the last chosen group stays
        // open.
        Time.timeScale = 0;
        ManagerCorevalue.Instance.m_isdcgameclickexit = true;
        ManagerCorevalue.Instance.m_isplayOffline = true;
        Run("UIMenu.ShowGroup Shop");
        Obj("Menu").SetActive(false);
        Obj("Menu").SetActive(true);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("m_groupldcroom"));
        Assert.True(Active("Shop"));
        Assert.False(Active("Online"));
    }

    [Fact]
    public void MenuShowsOneGroupAndHighlightsTheClickedButton()
    {
        Run("UIMenu.ShowGroup Setting");
        // Only the named group is active, and a name matching no group hides Setting as well.
        Assert.Equal(new[] { false, false, false, true }, new[] { "Offline", "Online", "Shop", "Setting" }.Select(Active));
        Run("UIMenu.ShowGroup Nothing");
        Assert.False(Active("Setting"));

        // In each button row only the last clicked button keeps its first child, the highlight,
        // active.
        Run("UIMenu.ChangerImage BtOffline", "UIMenu.ChangeImageGameOnline BtOnline");
        Assert.False(Obj("BtOffline").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Obj("BtOnline").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Obj("m_imagepvp").activeSelf);
        Run("UIMenu.ChangeImageBottom BtShop", "UIMenu.ChangeImageBottom BtSetting");
        Assert.False(Obj("BtShop").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Obj("BtSetting").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void MenuRatesGoesOnlineAndQuits()
    {
        // Rating opens the store link. Going online from offline sets bot level 3 and leaves
        // offline mode, and exit requests quit.
        Assert.Contains("OpenURL: " + Scenes.RateUrl, Printed("UIMenu.RateGame"));
        ManagerCorevalue.Instance.m_isplayOffline = true;
        PhotonNetwork.offlineMode = true;
        Run("UIMenu.ChangegModeOnline");
        Assert.Equal(3, ManagerCorevalue.Instance.m_levelbot);
        Assert.False(PhotonNetwork.offlineMode || ManagerCorevalue.Instance.m_isplayOffline);
        Run("UIMenu.ExitGameNow");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ProfileShowsTheRecordAndTheLevelBarAndRenames()
    {
        // Stored level 1 with 150 exp shows Level 2 and a bar from 100 to 300. At stored level 99
        // the label reads Level 100 and the bar's top is 495000.
        PlayerPrefs.SetInt("Kill", 5);
        PlayerPrefs.SetInt("WinPVP", 2);
        PlayerPrefs.SetInt("WinPVBOT", 3);
        PlayerPrefs.SetInt("Deaths", 4);
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetFloat("ExpCurrent", 150);
        Run("UIMenu.ShowGamObject Profile");
        Assert.Equal(new[] { "5", "2", "3", "4", "Level 2" }, new[] { "m_txtkill", "m_txtwinpvp", "m_txtwinpvbot", "m_txtdeaths", "m_txtLevel" }.Select(Label));
        Slider bar = Obj("m_sliderLevel").GetComponent<Slider>();
        Assert.Equal(new[] { 100f, 300f, 150f }, new[] { bar.minValue, bar.maxValue, bar.value });

        Run("type m_inputnameplayer Zed", "UIPlayerInfo.ChangerNamePlayer");
        Assert.Equal("Zed", Label("NamePlayer"));
        Assert.Equal("Zed", PlayerPrefs.GetString("NamePlayer"));

        // The profile is closed first so reopening it reads the new level.
        Obj("Profile").SetActive(false);
        PlayerPrefs.SetInt("Level", 99);
        Run("UIMenu.ShowGamObject Profile");
        Assert.Equal("Level 100", Label("m_txtLevel"));
        Assert.Equal(495000f, bar.maxValue);
    }

    [Fact]
    public void SettingsSetAimAndSoundAndTheMusicVolume()
    {
        Run("UIMenu.ShowGroup Setting");
        Slider sound = Obj("m_valuesound").GetComponent<Slider>();
        Assert.Equal(1, sound.value);
        // The handlers copy the slider values into the core values, and the music follows the
        // sound value. Re-enabling the sound manager reapplies the stored volume over a manual
        // change.
        sound.value = 0.4f;
        Obj("m_valueaim").GetComponent<Slider>().value = 0.6f;
        Run("UISetting.ChangerSoundValue", "UISetting.Changervalueaim");
        Assert.Equal(0.4f, ManagerCorevalue.Instance.m_valuesound);
        Assert.Equal(0.6f, ManagerCorevalue.Instance.m_speedaim);
        AudioSource music = SoundManager.Instance.m_audisource;
        Assert.Equal(0.4f, music.volume);

        music.volume = 1;
        SoundManager.Instance.gameObject.SetActive(false);
        SoundManager.Instance.gameObject.SetActive(true);
        Assert.Equal(0.4f, music.volume);
        Run("UIMenu.PlaySoundCLick");
        Assert.Same(SoundManager.Instance.m_btClick, music.lastPlayed);
    }

    [Fact]
    public void BotLevelTogglesFollowTheStoredLevel()
    {
        // The toggles mirror m_levelbot, where 2 is normal, and choosing hard stores 3.
        ManagerCorevalue.Instance.m_levelbot = 2;
        Run("UIMenu.ShowGroup Offline");
        UIBotlevel level = Find<UIBotlevel>();
        Assert.True(level.m_togleNomal.isOn);
        Assert.False(level.m_togleeasy.isOn || level.m_togleHard.isOn);
        Run("UIBotlevel.ChangeLevelBotHard");
        Assert.Equal(3, ManagerCorevalue.Instance.m_levelbot);
    }

    [Fact]
    public void ShopBuysAGunThatStaysUnlocked()
    {
        // 600 gold buys the 500$ gun 31, leaving 100. After a restart it reads Unlock and its
        // button is disabled, and selecting Map hides the guns.
        PlayerPrefs.SetInt("Gold", 600);
        Run("UIMenu.ShowGroup Shop", "UISHop.Sellect Guns");
        Assert.Equal("500$", Obj("Gun31").GetComponent<UIItemShop>().m_txtPrice.text);
        Assert.True(Obj("Gun31").GetComponent<UIItemShop>().m_lockimg.activeSelf);
        Run("UIItemShop.ClickItem PopupBuy");
        Assert.Equal("Price: 500$", Label("m_txtgold"));
        Run("UIpopupbuy.BUY");
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("100", Label("Gold"));
        Assert.False(Active("PopupBuy"));

        m_host = Host.Start();
        Run("UIMenu.ShowGroup Shop", "UISHop.Sellect Guns");
        UIItemShop gun = Obj("Gun31").GetComponent<UIItemShop>();
        Assert.Equal("Unlock", gun.m_txtPrice.text);
        Assert.False(gun.m_btIteam.interactable || gun.m_lockimg.activeSelf);
        Run("UISHop.Sellect Map");
        Assert.True(Active("m_objmap"));
        Assert.False(Active("Guns"));
    }

    [Fact]
    public void ShopRefusesAGunThatCostsMoreThanTheGold()
    {
        // 999 gold is not enough for gun 43, so both the gold and its unlock flag stay unchanged.
        PlayerPrefs.SetInt("Gold", 999);
        Run("UIMenu.ShowGroup Shop", "UISHop.Sellect Guns");
        Obj("Gun43").GetComponent<UIItemShop>().ClickItem(Obj("PopupBuy"));
        Run("UIpopupbuy.BUY");
        Assert.Equal("Not enough money!", Label("m_txtnogold"));
        Assert.Equal(999, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockGun43"));
    }

    [Fact]
    public void RatePromptComesOneStartInThreeAfterAMatchUntilAnswered()
    {
        // After a played match the prompt shows on some launches but not others; seeds 0 to 8 make
        // that choice repeatable. On a showing seed, Later keeps it coming, while Rate stops it.
        PlayerPrefs.SetInt("Played", 1);
        PlayerPrefs.Save();
        bool[] shown = Enumerable.Range(0, 9).Select(seed =>
        {
            UnityEngine.Random.InitState(seed);
            m_host = Host.Start();
            return Active("m_panelRate");
        }).ToArray();
        Assert.Contains(true, shown);
        Assert.Contains(false, shown);

        int shownSeed = System.Array.IndexOf(shown, true);
        UnityEngine.Random.InitState(shownSeed);
        m_host = Host.Start();
        Run("UIPopupRate.BTLatter");
        Assert.False(Active("m_panelRate"));
        UnityEngine.Random.InitState(shownSeed);
        m_host = Host.Start();
        Assert.True(Active("m_panelRate"));
        Assert.Contains("OpenURL: " + Scenes.RateUrl, Printed("UIPopupRate.Rate"));
        UnityEngine.Random.InitState(shownSeed);
        m_host = Host.Start();
        Assert.False(Active("m_panelRate"));
    }

    [Fact]
    public void OfflinePlayDropsTheConnectionAndTakesTheStoredName()
    {
        // Offline play drops an existing connection, enters offline mode and takes the Photon name
        // from prefs.
        PlayerPrefs.SetString("NamePlayer", "Ann");
        Run("wait 1.2");
        Assert.True(PhotonNetwork.connected);
        Run("UIMenu.ShowGroup Offline");
        Assert.True(Active("m_groupbt"));
        Assert.False(Active("CreateRoom") || Active("m_imagehelp"));
        Run("UIPlayoffline.OpenObject CreateRoom");
        Assert.True(PhotonNetwork.offlineMode);
        Assert.Equal(ClientState.PeerCreated, PhotonNetwork.connectionStateDetailed);
        Assert.True(Active("CreateRoom"));
        Assert.Equal("Ann", PhotonNetwork.playerName);
        Assert.True(ManagerCorevalue.Instance.m_isplayOffline);
    }
}
