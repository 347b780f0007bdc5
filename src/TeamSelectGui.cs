using UnityEngine;

/// <summary>
/// Puts the local player on a team and in the match, and adds and removes the bots.
/// </summary>
public class TeamSelectGui : Bs
{
    public void ChosseTeamTerrorist()
    {
        PhotonNetwork.player.SetTeam(PunTeams.Team.blue);
    }

    public void ChosseTeamCounterTerrorist()
    {
        PhotonNetwork.player.SetTeam(PunTeams.Team.red);
    }

    public void ChoosePlayerTeamTerriorist(int m_skin)
    {
        SpawnPlayer(Team.Terrorists, m_skin);
    }

    public void ChoosePlayerTeamCounterTerriorist(int m_skin)
    {
        SpawnPlayer(Team.CounterTerrorists, m_skin);
    }

    /// <summary>
    /// A PVBOT player is always a counter-terrorist.
    /// </summary>
    public void ChoosePlaySkinBot(int m_skin)
    {
        SpawnPlayer(Team.CounterTerrorists, m_skin);
    }

    /// <summary>
    /// A new choice takes the place of the player spawned before. The player's object is the
    /// networked player: its own view sends its position and rotation through PlayerNetworks.
    /// </summary>
    void SpawnPlayer(Team m_team, int m_skin)
    {
        if (_Player != null)
        {
            Destroy(_Player.gameObject);
        }
        for (int i = _Game.m_listplayer.Count - 1; i >= 0; i--)
        {
            if (!_Game.m_listplayer[i].bot)
            {
                _Game.m_listplayer.RemoveAt(i);
            }
        }
        GameObject m_obj = new GameObject(PhotonNetwork.playerName);
        m_obj.AddComponent<Player>();
        PhotonView m_view = m_obj.AddComponent<PhotonView>();
        m_view.viewID = PhotonNetwork.AllocateViewID();
        m_view.observed = m_obj.AddComponent<PlayerNetworks>();
        _Game.m_listplayer.Add(new PlayerView { PlayerName = PhotonNetwork.playerName, team = m_team, skin = m_skin });
    }

    public void CreateBotOffline(int m_idteam)
    {
        int m_number = 1;
        foreach (PlayerView item in _Game.m_listplayer)
        {
            if (item.bot)
            {
                m_number++;
            }
        }
        _Game.m_listplayer.Add(new PlayerView { PlayerName = "Bot " + m_number, team = (Team)m_idteam, plType = PlType.Bot });
    }

    /// <summary>
    /// Takes out the team's last bot.
    /// </summary>
    public void RemoveBot(int m_idteam)
    {
        for (int i = _Game.m_listplayer.Count - 1; i >= 0; i--)
        {
            if (_Game.m_listplayer[i].bot && (int)_Game.m_listplayer[i].team == m_idteam)
            {
                _Game.m_listplayer.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// The bots of a PVBOT match are the terrorists.
    /// </summary>
    public void AddBot(int m_number)
    {
        for (int i = 0; i < m_number; i++)
        {
            CreateBotOffline((int)Team.Terrorists);
        }
    }
}
