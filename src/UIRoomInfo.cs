/*
 * Room list row. SetnamRom fills the labels and remembers the room name, and JoinRoom shows a
 * loading indicator and asks Photon to join that room. On success the callback pauses message
 * handling; on failure it swaps the loading indicator for a failure image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiRoomInfo : Photon.MonoBehaviour {

    [SerializeField]
    private Text m_txtNameRoom;
    [SerializeField]
    private Text m_txtNumberplayer;
    [SerializeField]
    private Text m_txtNameMap;
    [SerializeField]
    private Text m_txtmode;
    [SerializeField]
    private Button m_BtJoin;
    string nameroom;
    int m_playercurr;
    int m_fullplayer;
    public Button m_btJoin;
    public Text m_txtbtJoin;
    public void SetnamRom(string m_nameroom, int numberplayercurr, int numberfull, string m_namemap,string m_modegame)
    {
        nameroom = m_nameroom;
        m_txtNameRoom.text = m_nameroom;
        m_txtNumberplayer.text = numberplayercurr.ToString() + "/" + numberfull.ToString();
        m_txtNameMap.text = m_namemap;
        m_txtmode.text = m_modegame;
        // Equal counts such as 8/8 disable the join button and relabel it Full; nothing here
        // enables it again if the count drops.
        if (numberplayercurr == numberfull)
        {
            m_btJoin.interactable = false;
            m_txtbtJoin.text = "Full";
        }
    }
    public void JoinRoom()
    {
        // Indicators are found by object name and their first child is toggled, so a scene without
        // ImageLoading skips this step.
        GameObject _obj = GameObject.Find("ImageLoading");
        if (_obj != null)
        {
            Ext.SetActive(_obj.transform.GetChild(0).transform, true);
        }
        PhotonNetwork.JoinRoom(nameroom);
    }
    void OnJoinedRoom()
    {
        // Stops dispatching incoming network messages until something sets this back to true.
        PhotonNetwork.isMessageQueueRunning = false;
    }
    void OnPhotonJoinRoomFailed()
    {
        GameObject _obj = GameObject.Find("ImageLoading");
        if (_obj != null)
        {
            Ext.SetActive(_obj.transform.GetChild(0).transform, false);
        }
        GameObject _objimage = GameObject.Find("FaileJoin");
        if (_objimage != null)
        {
            Ext.SetActive(_objimage.transform.GetChild(0).transform, true);
        }
    }
}
