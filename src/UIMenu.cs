/*
 * Controls the main menu: switching between the offline, online, shop and settings groups,
 * highlighting the chosen tab, switching to online mode, and showing the saved gold and player
 * name from PlayerPrefs. Opening the menu also shows the disconnect panel when the match was left
 * through a disconnect, and it unfreezes time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject m_groupOffline, m_groupOnline, m_groupShop, m_groupSetting, m_groupldcroom;

    public GameObject m_imagepvp;

    [SerializeField]
    private List<GameObject> m_listImageOff;

    [SerializeField]
    private List<GameObject> m_listImageOffBottom;

    public string urlRate;
    public Text m_txtgold, m_txtnameplayer;
    public Button m_btmultiplayer;

    #region Func Rate
    public void RateGame()
    {
        Application.OpenURL(urlRate);
    }
    #endregion
    void OnEnable()
    {
        // UIIngame.Awake clears this flag, so the panel appears only if the flag was set again
        // after the match scene started.
        if (ManagerCorevalue.Instance.m_isdcgameclickexit)
        {
            m_groupldcroom.SetActive(true);
        }

        // Time scale is restored so the menu runs normally even if a match left time stopped.
        Time.timeScale = 1;
        if (!ManagerCorevalue.Instance.m_isplayOffline)
        {
            // Clicking the multiplayer button from code makes the menu reopen on the online view
            // when online mode is active.
            m_btmultiplayer.onClick.Invoke();
        }
        m_txtgold.text = PlayerPrefs.GetInt("Gold").ToString();
        m_txtnameplayer.text = PlayerPrefs.GetString("NamePlayer");
    }

    public void ChangegModeOnline()
    {
        // Online play uses bot level 3 and turns off Photon offline mode.
        ManagerCorevalue.Instance.m_levelbot = 3;
        PhotonNetwork.offlineMode = false;
        ManagerCorevalue.Instance.m_isplayOffline = false;
    }

    public void ChangeOfflineMode()
    {
    }

    public void ShowGroup(string m_namegroup)
    {
        // All four groups are hidden first; a name that matches none of the cases leaves them all
        // hidden. m_groupldcroom is not affected.
        m_groupOffline.SetActive(false);
        m_groupOnline.SetActive(false);
        m_groupShop.SetActive(false);
        m_groupSetting.SetActive(false);
        switch (m_namegroup)
        {
            case "Offline":
                m_groupOffline.SetActive(true);
                break;

            case "Online":
                m_groupOnline.SetActive(true);
                break;

            case "Shop":
                m_groupShop.SetActive(true);
                break;

            case "Setting":
                m_groupSetting.SetActive(true);
                break;
        }
    }

    public void ShowGamObject(GameObject g)
    {
        if (!g.gameObject.activeInHierarchy)
        {
            g.SetActive(true);
        }
    }

    public void CloseGameObject(GameObject f)
    {
        if (f.gameObject.activeInHierarchy)
        {
            f.SetActive(false);
        }
    }

    public void ChangerImage(GameObject mybt)
    {
        // The highlight for each button is its first child, shown after every image in the list
        // has been hidden.
        HidenOff(m_listImageOff);
        mybt.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void ChangeImageBottom(GameObject mybt)
    {
        HidenOff(m_listImageOffBottom);
        mybt.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void ChangeImageGameOnline(GameObject mybt)
    {
        HidenOff(m_listImageOff);
        m_imagepvp.SetActive(true);
        mybt.transform.GetChild(0).gameObject.SetActive(true);
    }

    void HidenOff(List<GameObject> m_list)
    {
        if (m_list.Count > 0)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                m_list[i].SetActive(false);
            }
        }
    }

    public void PlaySoundCLick()
    {
        SoundManager.Instance.SoundClick();
    }

    public void ExitGameNow()
    {
        Application.Quit();
    }
}
