using UnityEngine;

/// <summary>
/// Rating prompt. On Awake it seeds the Rate and Played flags to 0 and, once Played is 1, shows the
/// panel with a one-in-three chance, then hides it again if Rate is 1. Rate opens the link, BTNot
/// stops future prompts, and BTLatter only closes the panel.
/// </summary>
public class UIPopupRate : MonoBehaviour {
    public GameObject m_panelRate;
    public string m_strRate;
	void Awake () {
        if (!PlayerPrefs.HasKey("Rate"))
        {
            PlayerPrefs.SetInt("Rate",0);
        }
        if (!PlayerPrefs.HasKey("Played"))
        {
            PlayerPrefs.SetInt("Played", 0);
        }
        // Range with int bounds excludes the maximum, giving 0, 1 or 2, so 1 comes up about a
        // third of the time.
        int numberRan = Random.Range(0, 3);
        if (numberRan == 1)
        {
            if (PlayerPrefs.GetInt("Played")==1)
            {
                m_panelRate.SetActive(true);
            }
        }
        // Checked last so that a stored Rate of 1 overrides the random show.
        if (PlayerPrefs.GetInt("Rate")==1)
        {
            m_panelRate.SetActive(false);
        }
	}
    public void Rate()
    {
        PlayerPrefs.SetInt("Rate",1);
        PlayerPrefs.Save();
        m_panelRate.SetActive(false);
        Application.OpenURL(m_strRate);
    }
    public void BTNot()
    {
        // Sets the same flag as Rate without opening the link or calling Save.
        PlayerPrefs.SetInt("Rate", 1);
        m_panelRate.SetActive(false);
    }
    public void BTLatter()
    {
        m_panelRate.SetActive(false);
    }
}
