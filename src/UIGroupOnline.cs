/*
 * Runs the online lobby panel: each enable leaves Photon offline mode and clears the shared bot
 * flag. One second later it starts a connection using the game version from ManagerCorevalue. Room
 * lists are requested through FindRoom, which calls APIConnect.CheckListRoom. It runs once
 * connected, on each room list update, and from the PVP and PVBOT buttons after they set the
 * shared find mode. The public On... methods are Photon callbacks, and the failure ones show a
 * reconnect button only when ChooseServer is not busy with a server change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGroupOnline : MonoBehaviour
{
    public GameObject m_btReconnect;
    public List<GameObject> m_listbt;
    [SerializeField]
    private APIConnect m_connect;
    [SerializeField]
    private GameObject m_imageconnect;
    [SerializeField]
    private Text m_txtconnect;
    [SerializeField]
    private bool m_isconnect;
    [SerializeField]
    private GameObject m_btfind;
    [SerializeField]
    private GameObject m_btCreate;
    
    public GameObject m_faineCreateRoom;
    public GameObject m_maxdccu;
    public GameObject m_loading;

    void OnEnable()
    {
        m_btReconnect.SetActive(false);
        // The label starts as an error message and is overwritten once the connection state is
        // known.
        m_txtconnect.text = " Cannot conneting to sever:";
        if (PhotonNetwork.offlineMode )
        {
            PhotonNetwork.offlineMode = false;
        }

        ManagerCorevalue.Instance.m_isplayBot = false;

        StartCoroutine(Connectsever());
    }
    IEnumerator Connectsever()
    {
        yield return new WaitForSeconds(1f);
        PhotonNetwork.automaticallySyncScene = true;

        // ConnectUsingSettings is called only from the fresh PeerCreated state, so reopening the
        // panel while connecting or connected starts no second connection.
        if (PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
          PhotonNetwork.ConnectUsingSettings(ManagerCorevalue.Instance.m_gameversion);

        // An empty Photon name is filled from the saved "NamePlayer" preference.
        if (string.IsNullOrEmpty(PhotonNetwork.playerName))
            PhotonNetwork.playerName = PlayerPrefs.GetString("NamePlayer");
     
        // Photon connects asynchronously, so right after the first ConnectUsingSettings this is
        // normally false and the label shows the current state instead. Rooms are then listed from
        // OnReceivedRoomListUpdate.
        if (PhotonNetwork.connected)
        {
            // When already connected, ChooseServer is given the preferred best region before rooms
            // are listed.
            GetComponent<ChooseServer>().ServerHost = PhotonHandler.BestRegionCodeInPreferences;
            FindRoom();
        }

        else
        {
            m_isconnect = false;
            m_txtconnect.text = PhotonNetwork.connectionStateDetailed.ToString();
        }
    }

    public void FindRoom()
    {
        m_connect.CheckListRoom();
    }

    public void PVBOT()
    {
        ManagerCorevalue.Instance.m_isfindPVBot = true;
        FindRoom();
    }

    /// <summary>
    /// Repeats the connect steps of Connectsever without the delay or the region update, so a
    /// button can retry.
    /// </summary>
    public void ConnectGame()
    {
        PhotonNetwork.automaticallySyncScene = true;

        if (PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
            PhotonNetwork.ConnectUsingSettings(ManagerCorevalue.Instance.m_gameversion);

        if (string.IsNullOrEmpty(PhotonNetwork.playerName))
            PhotonNetwork.playerName = PlayerPrefs.GetString("NamePlayer");

        if (PhotonNetwork.connected)
        {
            FindRoom();
        }
        else
        {
           
            m_isconnect = false;
            m_txtconnect.text = PhotonNetwork.connectionStateDetailed.ToString();
        }
    }


    public void PVP()
    {
        ManagerCorevalue.Instance.m_isfindPVBot = false;

        FindRoom();

       
    }

    public void Quicklyplay()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    /// <summary>
    /// ShowCOnnected
    /// </summary>
    public void ShowCOnnected()
    {
            // Reveals the lobby buttons and hides the connecting image, then lists rooms after a
            // one-second delay.
            if (m_listbt.Count > 0)
            {
                for (int i = 0; i < m_listbt.Count; i++)
                {
                    m_listbt[i].SetActive(true);
                }
            }

            m_imageconnect.SetActive(false);
            StartCoroutine(FindRomNow());
      
    }

    public void ShowDissCOnnected()
    {
        if (m_listbt.Count > 0)
        {
            for (int i = 0; i < m_listbt.Count; i++)
            {
                m_listbt[i].SetActive(false);
            }
        }
        m_imageconnect.SetActive(false);
    }

    IEnumerator FindRomNow()
    {
        yield return new WaitForSeconds(1);
        
        FindRoom();
    
    }
    public void OnFailedToConnectToPhoton()
    {
        // While any of ChooseServer's fetching, changing or choosing flags is set, a failure shows
        // no error text or reconnect button.
        if (!GetComponent<ChooseServer>().m_getdatanow && !GetComponent<ChooseServer>().m_changing && !GetComponent<ChooseServer>().m_chooserver)
        {
            m_txtconnect.text = "Can't connect to server!";
            m_btReconnect.SetActive(true);
        }
    }

    public void OnDisconnectedFromPhoton()
    {
        if (!GetComponent<ChooseServer>().m_getdatanow && !GetComponent<ChooseServer>().m_changing && !GetComponent<ChooseServer>().m_chooserver)
        {
            m_txtconnect.text = "Can't connect to server!";
            m_btReconnect.SetActive(true);
        }
    }
    public void OnConnectedToPhoton()
    {
        m_btReconnect.SetActive(false);
        // A completed connection clears ChooseServer's choose and change flags, so later failures
        // are reported again.
        GetComponent<ChooseServer>().m_chooserver = false;
        GetComponent<ChooseServer>().m_changing = false;
    }

    public void OnConnectedToMaster()
    {
        GetComponent<ChooseServer>().m_chooserver = false;
    }
    public void OnReceivedRoomListUpdate()
    {
        FindRoom();
    }

    public void ButtonCloseSHowRoom(Button m_bt)
    {
        // Runs the given button's click listeners as if it had been pressed.
        m_bt.onClick.Invoke();
    }

    public void OnPhotonCreateRoomFailed()
    {
        // A failed create shows the failure panel and hides the loading overlay.
        m_faineCreateRoom.SetActive(true);
        m_loading.SetActive(false);
    }
    public void OnPhotonMaxCccuReached()
    {
        m_maxdccu.SetActive(true);
    }
}
