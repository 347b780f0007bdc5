using UnityEngine;

/// <summary>
/// The settings that live across scenes. It brings the player back to the menu when the room is
/// left or the connection drops during a match.
/// </summary>
public class ManagerCorevalue : MonoBehaviour
{
    private static ManagerCorevalue m_instance = null;
    public string m_gameversion = "1.0";
    public bool m_isplayBot;
    public bool m_isplayOffline;
    public bool m_isfindPVBot;
    public bool m_isdcgameclickexit;
    public bool m_exitnoclick;
    public bool m_EndGameOnline;
    public float m_TimeMaxInRound = 300;
    public float m_valuesound = 1;
    public float m_speedaim = 1;
    public int m_levelbot = 1;
    public int m_numberBotPVBot = 2;
    public string m_nameMap;

    public static ManagerCorevalue Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A room made online names its map in "C1": the map that RoomMapName stores for the room.
    /// </summary>
    void OnJoinedRoom()
    {
        if (PhotonNetwork.room.customProperties.ContainsKey("C1"))
        {
            m_nameMap = PhotonNetwork.room.customProperties["C1"].ToString();
        }
    }

    void OnLeftRoom()
    {
        m_exitnoclick = false;
        m_EndGameOnline = false;
        BackToMenu();
    }

    /// <summary>
    /// Only a drop that no exit button asked for marks the menu's reconnect panel.
    /// </summary>
    void OnDisconnectedFromPhoton()
    {
        if (Application.loadedLevelName != "Connect")
        {
            if (!m_exitnoclick)
            {
                m_isdcgameclickexit = true;
            }
            m_exitnoclick = false;
            BackToMenu();
        }
    }

    void BackToMenu()
    {
        if (Application.loadedLevelName != "Connect")
        {
            Application.LoadLevel("Connect");
        }
    }
}
