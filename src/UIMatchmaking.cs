/*
 * Runs a 30-second matchmaking countdown: Matchmaking tries Photon's random join right away,
 * Update ticks down once per second and retries, and at zero it gives up and creates its own bot
 * room on a random map from m_listmap. OnEnable and CancelMatchmaking both reset the countdown to
 * 30.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

public class UIMatchmaking : MonoBehaviour
{
    public Text m_txtstatusmamaking, m_txtTimes;
    public float m_timeMatchmaking;
    public bool m_ismatchmaking;
    public float m_count;
    public List<MapInfoMatchmaking> m_listmap;

    public void Matchmaking()
    {
        m_ismatchmaking = true;
        JoinRoomRandom();
    }

    void OnEnable()
    {
        m_timeMatchmaking = 30;
    }

    public void CancelMatchmaking()
    {
        m_timeMatchmaking = 30;
        m_ismatchmaking = false;
    }

    void Update()
    {
        if (m_ismatchmaking)
        {
            // Frame time adds up in m_count, and each full second takes one off the countdown.
            // Starting at 30, joins are retried at 27, 24 and so on down to 0; on that last tick a
            // join is attempted and then CrateRoom runs.
            m_count += Time.deltaTime;
            if (m_count >= 1)
            {
                m_timeMatchmaking--;
                m_txtTimes.text = m_timeMatchmaking.ToString();
                m_count = 0;
                // JoinRandomRoom is called once at the start and each time the seconds left reach a
                // multiple of 3.
                if (m_timeMatchmaking % 3 == 0)
                {
                    JoinRoomRandom();
                }
            }

            if (m_timeMatchmaking == 0)
            {
                m_ismatchmaking = false;
                CrateRoom();
            }
        }
    }

    public void JoinRoomRandom()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    [System.Serializable]
    public class MapInfoMatchmaking
    {
        public string m_nameScene, m_nameMap;
    }

    public void CrateRoom()
    {
        string m_idpvbot = "PVBOT";
        // Creates a room for up to 6 players with C0 "PVBOT" and C1 set to the map name, both
        // listed in the lobby, and 3 bots. The name runs from "Room 0" to "Room 998", and the
        // scene name goes to ServerOptions before CreateRoom is called.
        RoomOptions roomOption = new RoomOptions() { maxPlayers = 6 };
        ManagerCorevalue.Instance.m_isplayBot = true;
        ManagerCorevalue.Instance.m_numberBotPVBot = 3;
        roomOption.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        MapInfoMatchmaking m_info = m_listmap[UnityEngine.Random.Range(0, m_listmap.Count)];
        roomOption.customRoomProperties.Add("C1", m_info.m_nameMap);
        roomOption.customRoomProperties.Add("C0", m_idpvbot);
        roomOption.customRoomPropertiesForLobby = new string[] { "C1", "C0" };


        GameObject m_objloading = GameObject.Find("ImageLoading");
        if (m_objloading != null)
        {
            m_objloading.transform.GetChild(0).transform.SetActive(true);
        }


        string nameroom = "Room " + UnityEngine.Random.Range(0, 999);
        ServerOptions.m_namescene = m_info.m_nameScene;

        ServerOptions.CreateRoom(nameroom, roomOption);
    }
}
