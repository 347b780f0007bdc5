/*
 * Fills the profile panel from PlayerPrefs (kills, wins, deaths, name and level) and shows
 * progress toward the next level as a slider whose ends come from LevelConfig. The name can be
 * edited and saved back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerInfo : MonoBehaviour
{
    [SerializeField]
    private Text m_txtkill, m_txtwinpvp, m_txtwinpvbot, m_txtdeaths, m_txtnameplayer, m_txtLevel;

    [SerializeField]
    private Slider m_sliderLevel;

    public InputField m_inputnameplayer;

    public Text m_txtnameplayerMenu;

    void OnEnable()
    {
        m_txtkill.text = PlayerPrefs.GetInt("Kill").ToString();
        m_txtwinpvp.text = PlayerPrefs.GetInt("WinPVP").ToString();
        m_txtwinpvbot.text = PlayerPrefs.GetInt("WinPVBOT").ToString();
        m_txtdeaths.text = PlayerPrefs.GetInt("Deaths").ToString();
        m_inputnameplayer.text = PlayerPrefs.GetString("NamePlayer").ToString();
        // The stored level counts from 0, so a stored 0 shows as "Level 1".
        int m_nowlevel = PlayerPrefs.GetInt("Level") + 1;
        m_txtLevel.text = "Level " + m_nowlevel.ToString();
        LevelScroll();
    }

    /// <summary>
    /// The bar runs from the current level's threshold to the next one; at the last listed level
    /// it ends at that level's own threshold.
    /// </summary>
    void LevelScroll()
    {
        float m_exp = PlayerPrefs.GetFloat("ExpCurrent");
        m_sliderLevel.minValue = MinExpLevel();
        m_sliderLevel.maxValue = MaxEXPSlider();
        m_sliderLevel.value = m_exp;
    }

    float MinExpLevel()
    {
        int m_level = PlayerPrefs.GetInt("Level");
        // Indexes the list by the stored level, so the stored level must be below the number of
        // entries.
        return LevelConfig.Instance.m_listdatalevel[m_level].m_expNeed;
    }

    float MaxEXPSlider()
    {
        // Capped at the last entry. With 10 entries and stored level 9, the index is min(10, 9) =
        // 9, so the minimum and maximum are equal.
        int m_level = Mathf.Min(PlayerPrefs.GetInt("Level") + 1, LevelConfig.Instance.m_listdatalevel.Count - 1);
        return LevelConfig.Instance.m_listdatalevel[m_level].m_expNeed;
    }

    public void ChangerNamePlayer()
    {
        // The text is saved as typed, including an empty string.
        string m_value=m_inputnameplayer.text;
        m_txtnameplayerMenu.text = m_value;
        PlayerPrefs.SetString("NamePlayer", m_value);
        PlayerPrefs.Save();
    }
}
