using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Team lobby panel. On enable it switches two object lists off and on and shows join buttons based
/// on the local player's team. Every frame while connected and in a room, it counts players on the
/// blue and red teams and writes each total with a singular or plural label.
/// </summary>
public class UIRoomData : MonoBehaviour {
    public Text m_numberTeamSwat;
    public Text m_txtNumberTeamTErrorist;
    public GameObject m_joinswat;
    public GameObject m_joindterroist;
    int teamswat;
    int teamterroist;
    public List<GameObject> m_objOff;
    public List<GameObject> m_objOn;
  	void OnEnable()
    {
        if (m_objOff.Count>0)
        {
            foreach (var item in m_objOff)
            {
                item.SetActive(false);
            }
        }

        if (m_objOn.Count>0)
        {
            foreach (var item in m_objOn)
            {
                item.SetActive(true);
            }
        }

        // Blue shows only the terrorist join button, red only the SWAT one, and no team hides
        // both.
        if (PhotonNetwork.player.GetTeam() == PunTeams.Team.blue)
        {
            m_joinswat.SetActive(false);
            m_joindterroist.SetActive(true);
        }
        else if (PhotonNetwork.player.GetTeam() == PunTeams.Team.red)
        {
            m_joinswat.SetActive(true);
            m_joindterroist.SetActive(false);
        }
        else if (PhotonNetwork.player.GetTeam() == PunTeams.Team.none)
        {
            m_joinswat.SetActive(false);
            m_joindterroist.SetActive(false);
        }
    }
    public void Update()
    {
        if (PhotonNetwork.connected && PhotonNetwork.room != null)
        {
            // Counters reset every frame so the labels follow the current player list; players
            // without a team count toward neither.
            teamterroist = 0;
            teamswat = 0;
            if (PhotonNetwork.room.playerCount > 0)
            {
                foreach (var item in PhotonNetwork.playerList)
                {
                    // Blue players count into teamterroist and red players into teamswat.
                    if (item.GetTeam() == PunTeams.Team.blue)
                    {
                        teamterroist++;
                    }
                    if (item.GetTeam() == PunTeams.Team.red)
                    {
                        teamswat++;
                    }
                }
            }
            // 0 and 1 get "Player" and 2 or more get "Players", so 3 red players show "3 Players".
            if (teamswat <= 1)
            {
                m_numberTeamSwat.text = teamswat.ToString() + " Player";
            }
            else
            {
                m_numberTeamSwat.text = teamswat.ToString() + " Players";
            }
            if (teamterroist <= 1)
            {
                m_txtNumberTeamTErrorist.text = teamterroist.ToString() + " Player";
            }
            else
            {
                m_txtNumberTeamTErrorist.text = teamterroist.ToString() + " Players";
            }
        }

    }

}
