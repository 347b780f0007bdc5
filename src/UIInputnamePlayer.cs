/*
 * Shows a first-run name prompt that hides itself once a name is saved; OK stores either the typed
 * name or a random default and displays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInputnamePlayer : Photon.MonoBehaviour
{
    [SerializeField]
    private InputField m_InputName;

    public static string m_nameplayer;

    [SerializeField]
    private Text m_txtName;

    void Awake()
    {
        if (PlayerPrefs.HasKey("NamePlayer"))
        {
            this.gameObject.SetActive(false);
        }
        // Random.Range with int arguments excludes the upper bound, so the default is "Player 1"
        // through "Player 98"; it is used only when OK gets blank input.
        m_nameplayer = "Player " + Random.Range(1, 99).ToString();
    }

    public void OK(GameObject m_objClose)
    {
        if (m_InputName.text != string.Empty)
        {
            m_nameplayer = m_InputName.text;
        }
        PlayerPrefs.SetString("NamePlayer", m_nameplayer);
        PlayerPrefs.Save();
        m_txtName.text = m_nameplayer;

        m_objClose.SetActive(false);
    }
}
