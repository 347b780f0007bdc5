using UnityEngine;

/// <summary>
/// Offline-play menu: on enable it shows the button group and hides the create-game and help
/// panels. OpenObject switches Photon to offline mode and opens the given panel.
/// </summary>
public class UIPlayoffline : MonoBehaviour {
    public GameObject m_creategame;
    public GameObject m_imagehelp;
    public GameObject m_groupbt;
  	void OnEnable()
    {
        m_groupbt.SetActive(true);
        m_creategame.SetActive(false);
        m_imagehelp.SetActive(false);

    }

	public void OpenObject(GameObject g)
    {
        if (PhotonNetwork.connected == true)
        {
            PhotonNetwork.Disconnect();
        }
        PhotonNetwork.offlineMode = true;
        g.SetActive(true);
        PhotonNetwork.playerName = PlayerPrefs.GetString("NamePlayer");
        ManagerCorevalue.Instance.m_isplayOffline = true;

    }
}
