/*
 * Drives a room-creation panel: it names the room, picks a map from m_listmapifo, sets a player
 * cap and a bot count, then starts either an online room or an offline bot match through
 * ServerOptions.CreateRoom. Bot mode and bot count live on the shared ManagerCorevalue.Instance.
 * OnEnable resets them each time the panel opens, and CheckPlaywithBot, the bot buttons and
 * CreateRoom read or write those same values. Both create methods read the map name and scene from
 * m_mapcurr, which SellectMap sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICreateRoom : MonoBehaviour
{
    [SerializeField]
    private InputField m_inputnamroom;
    [SerializeField]
    private Text m_txtnumberplayer;
    [SerializeField]
    private int m_maxPlayer;
    public int m_idmap;
    public string ss;
    private int m_numberbot;
    [SerializeField]
    private Toggle m_togleISplayBot;
    [SerializeField]
    private bool m_isPlayBot;
    [SerializeField]
    private int m_numberBot;
    [SerializeField]
    private int m_numberPlayer;
    [SerializeField]
    private GameObject m_GroupMaxbot;
    public List<MapInfo> m_listmapifo;
    public Text m_txtnameMap;
    public Text m_txtnumberbot;
    public int m_idmapcurr = 0;
    public MapInfo m_mapcurr;
    public Toggle m_togleplaybot;
    public string[] tt = { "dd", "FF" };
    public int modegame;

    /// <summary>
    /// Resets bot play to off and the bot count to 2 on each enable, unticks the toggle, and shows
    /// 2 in the bot label when that label is assigned.
    /// </summary>
    void OnEnable()
    {
        ManagerCorevalue.Instance.m_isplayBot = false;
        m_togleplaybot.isOn = false;
        ManagerCorevalue.Instance.m_numberBotPVBot = 2;
        if (m_txtnumberbot != null)
        {
            m_txtnumberbot.text = ManagerCorevalue.Instance.m_numberBotPVBot.ToString();
        }
    }

    void Awake()
    {
        // The int overload of Range excludes its upper bound, so the default name runs from "Room
        // 1" to "Room 998".
        int numberrandom = UnityEngine.Random.Range(1, 999);
        if (m_inputnamroom != null)
        {
            m_inputnamroom.text = "Room " + numberrandom;
        }
        m_numberBot = 2;
        m_numberPlayer = 2;     
    }

    public void CheckPlaywithBot()
    {
        // Flips the local flag and copies it to the shared manager, where CreateRoom reads it; the
        // max-bot group is shown only while bot play is on.
        m_isPlayBot = !m_isPlayBot;
        ManagerCorevalue.Instance.m_isplayBot = m_isPlayBot;
        if (m_isPlayBot)
        {
            m_GroupMaxbot.SetActive(true);
        }

        else
        {
            m_GroupMaxbot.SetActive(false);
        }
    }

    public void Selecetvaluemaxplayer(string bt)
    {
        switch (bt)
        {
            case "-":
                // "-" decrements only from 2 or more and "+" increments only up to 3, so from a
                // start of 1 to 4 the buttons keep it in that range: 4 with "+" stays 4 and 1 with
                // "-" stays 1. Any other string leaves the value as it is but still refreshes the
                // label.
                if (m_maxPlayer >= 2)
                {
                    m_maxPlayer--;
                }
                break;
            case "+":
                if (m_maxPlayer <= 3)
                {
                    m_maxPlayer++;
                }
                break;
        }
        m_txtnumberplayer.text = m_maxPlayer.ToString();
    }

    public void CreateRoom(GameObject g)
    {
        ss = m_inputnamroom.text;
        string typegame;
        // The room type comes from the shared bot flag: "PVBOT" when bot play is on, otherwise
        // "PVP".
        if (ManagerCorevalue.Instance.m_isplayBot)
        {
            typegame = "PVBOT";
        }

        else
        {
            typegame = "PVP";
        }

        RoomOptions m_roomoption = new RoomOptions();
        // The cap is cast to byte because Photon room options store it as a byte.
        m_roomoption.maxPlayers = (byte)m_maxPlayer;
        m_roomoption.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        m_roomoption.customRoomProperties.Add("C1", m_mapcurr.m_nameMap);
        m_roomoption.customRoomProperties.Add("C0", typegame);
        m_roomoption.customRoomProperties.Add("CountSWAT", "0");
        m_roomoption.customRoomProperties.Add("CountTerrost", "0");
        // Photon exposes the keys named here in the lobby room list, so clients can read map, type
        // and team counts before joining. Both team counts start as the string "0".
        m_roomoption.customRoomPropertiesForLobby = new string[] { "C1", "C0","CloseRoom", "CountSWAT", "CountTerrost" };
        // GameObject.Find returns null when the object is absent, and the loading image is then
        // skipped.
        GameObject imagloading = GameObject.Find("ImageLoading");
        if (imagloading != null)
        {
            imagloading.transform.GetChild(0).transform.SetActive(true);
        }
        // The scene name is stored on ServerOptions because CreateRoom is given only the room name
        // and options.
        ServerOptions.m_namescene = m_mapcurr.m_nameScene;
        ServerOptions.CreateRoom(ss, m_roomoption);        
    }

    public void CreateRoomOfline()
    {
        RoomOptions roomoptionOffline = new RoomOptions();
        roomoptionOffline.MaxPlayers = (byte)m_maxPlayer;
        ManagerCorevalue.Instance.m_isplayBot = true;
        ManagerCorevalue.Instance.m_nameMap = m_mapcurr.m_nameMap;
      
        // The float Range returns 0 to 2, which truncates to 0 or 1 (2 only at the exact upper
        // bound), so the interstitial shows about half the time.
        int random = (int)UnityEngine.Random.Range(0f, 2f);
        if (random==1)
        {
            AdmobControl.Instance.showInterstitial();
        }
        GameObject imagloading = GameObject.Find("ImageLoading");
        if (imagloading != null)
        {
            imagloading.transform.GetChild(0).transform.SetActive(true);
        }
        // Round time, map name and bot mode are written to the shared manager before the
        // fixed-name room is created, so they are already set when CreateRoom runs.
        ManagerCorevalue.Instance.m_TimeMaxInRound = m_mapcurr.m_timeround;
        ServerOptions.m_namescene = m_mapcurr.m_nameScene;
        ManagerCorevalue.Instance.m_EndGameOnline = false;
        ServerOptions.CreateRoom("My room", roomoptionOffline);

    }

    public void Close(GameObject g)
    {
        g.SetActive(false);
    }

    /// <summary>
    /// These three set the cap directly to 4, 6 and 8 respectively, outside the range the +/-
    /// buttons keep to.
    /// </summary>
    public void ChangeNUmberPlayer2()
    {
        m_maxPlayer = 4;
    }
    public void ChangeNUmberPlayer4()
    {
        m_maxPlayer = 6;
    }
    public void ChangeNUmberPlayer6()
    {
        m_maxPlayer = 8;
    }
    /// <summary>
    /// These set the shared bot count used for bot matches without refreshing the bot label.
    /// </summary>
    public void ChangeNUmberBot2()
    {
        ManagerCorevalue.Instance.m_numberBotPVBot = 2;
    }
    public void ChangeNUmberBot3()
    {
        ManagerCorevalue.Instance.m_numberBotPVBot = 3;
    }
    public void ChangeNUmberBot4()
    {
        ManagerCorevalue.Instance.m_numberBotPVBot=4;
    }

    public void NextNumberBot()
    {
        // Cycles forward through 1 to 6: from 6 it resets to 0 and the increment gives 1,
        // otherwise it adds one, so 3 becomes 4.
        if (ManagerCorevalue.Instance.m_numberBotPVBot == 6)
        {
            ManagerCorevalue.Instance.m_numberBotPVBot =0;
        }
        ManagerCorevalue.Instance.m_numberBotPVBot++;
        m_txtnumberbot.text = ManagerCorevalue.Instance.m_numberBotPVBot.ToString();
    }
    /// <summary>
    /// Cycles 6..1: from 1 it wraps to 6 (set to 7, then decremented), otherwise it subtracts one.
    /// </summary>
    public void BackNumberBot()
    {
        if (ManagerCorevalue.Instance.m_numberBotPVBot == 1)
        {
            ManagerCorevalue.Instance.m_numberBotPVBot = 7;
        }
        ManagerCorevalue.Instance.m_numberBotPVBot--;
        m_txtnumberbot.text = ManagerCorevalue.Instance.m_numberBotPVBot.ToString();
    }

    public void SellectMap(int m_value)
    {
        // Adds the step and wraps at the ends. With 3 maps, index 2 + 1 = 3 becomes 0, and 0 - 1 =
        // -1 becomes 2. A step that lands further past either end still resets to 0 or to the last
        // index, not modulo the count.
        m_idmapcurr += m_value;
        if (m_idmapcurr>m_listmapifo.Count-1)
       {
            m_idmapcurr = 0;
       }
        else if (m_idmapcurr<0)
        {
            m_idmapcurr = m_listmapifo.Count - 1;
        }

        if (m_listmapifo.Count>0)
        {
            // Every map preview is hidden first, so only the selected one stays visible.
            for (int i = 0; i < m_listmapifo.Count; i++)
            {
                m_listmapifo[i].m_avatar.SetActive(false);
            }
        }

        m_mapcurr = m_listmapifo[m_idmapcurr];
        m_txtnameMap.text = m_mapcurr.m_nameMap;
        m_mapcurr.m_avatar.SetActive(true);
    }
}
/// <summary>
/// Inspector-set data for one map: the scene to load, the display name, the preview object, and a
/// round time that CreateRoomOfline copies to ManagerCorevalue.
/// </summary>
[Serializable]
public class MapInfo
{
    public int m_idmap;
    public float m_timeround;
    public string m_nameScene;
    public GameObject m_avatar;
    public string m_nameMap;
}
