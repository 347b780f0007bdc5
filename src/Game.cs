using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One in each match scene: the match's players (the local one once spawned, and the bots), the
/// scoreboard rows, the win record and the chat.
/// </summary>
public class Game : Bs
{
    public AudioClip ctwin, twin;
    public bool m_modegamePlayPeople;
    public int m_kill, m_deaths;
    public List<PlayerView> m_listplayer = new List<PlayerView>();
    public Text m_txtchat;

    void Awake()
    {
        if (!PhotonNetwork.offlineMode && PhotonNetwork.room.customProperties["C0"].ToString() == "PVP")
        {
            m_modegamePlayPeople = true;
        }
    }

    /// <summary>
    /// A row for each player of the match and each other player in the room: team 1 terrorists,
    /// 2 counter-terrorists; other players' blue team is the terrorists, red the counter-terrorists.
    /// </summary>
    public void ShowScore()
    {
        UIBoadScore m_board = UIIngame.Instance.m_boadscore;
        foreach (PlayerView item in m_listplayer)
        {
            m_board.CreatePlayerScore((int)item.team, item.PlayerName, item.PlayerScore, item.PlayerDeaths, item.PlayerPing, item.PlayerFps);
        }
        foreach (PhotonPlayer item in PhotonNetwork.otherPlayers)
        {
            int m_idteam = 0;
            if (item.GetTeam() == PunTeams.Team.blue)
            {
                m_idteam = (int)Team.Terrorists;
            }
            else if (item.GetTeam() == PunTeams.Team.red)
            {
                m_idteam = (int)Team.CounterTerrorists;
            }
            m_board.CreatePlayerScore(m_idteam, item.name, 0, 0, 0, 0);
        }
    }

    public int KilledPlayer()
    {
        return m_kill;
    }

    public int DeathsPlayer()
    {
        return m_deaths;
    }

    /// <summary>
    /// The local player wins when their team has the higher score; the win counts for PVBOT in a
    /// bot match, else for PVP.
    /// </summary>
    public void CheckYouWinOrLoseSavData()
    {
        PlayerView m_local = null;
        foreach (PlayerView item in m_listplayer)
        {
            if (!item.bot && m_local == null)
            {
                m_local = item;
            }
        }
        if (m_local != null)
        {
            bool m_win = false;
            if (m_local.team == Team.Terrorists)
            {
                m_win = UIIngame.Instance.TScore > UIIngame.Instance.CTScore;
            }
            else if (m_local.team == Team.CounterTerrorists)
            {
                m_win = UIIngame.Instance.CTScore > UIIngame.Instance.TScore;
            }
            if (m_win)
            {
                string m_key = "WinPVP";
                if (ManagerCorevalue.Instance.m_isplayBot)
                {
                    m_key = "WinPVBOT";
                }
                PlayerPrefs.SetInt(m_key, PlayerPrefs.GetInt(m_key) + 1);
            }
        }
        PlayerPrefs.SetInt("Played", 1);
        PlayerPrefs.Save();
    }

    public int ReturnTerroist()
    {
        int m_count = 0;
        foreach (PlayerView item in m_listplayer)
        {
            if (item.team == Team.Terrorists)
            {
                m_count++;
            }
        }
        return m_count;
    }

    public void ChatNow(string m_text)
    {
        photonView.RPC("ShowChat", PhotonTargets.All, PhotonNetwork.playerName + ": " + m_text);
    }

    [PunRPC]
    void ShowChat(string m_line)
    {
        m_txtchat.text = m_line;
    }
}
