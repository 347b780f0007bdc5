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
    /// A new choice takes the place of the player spawned before.
    /// </summary>
    void SpawnPlayer(Team m_team, int m_skin)
    {
        if (_Player != null)
        {
            Destroy(_Player.gameObject);
        }
        _Game.m_listplayer.RemoveAll(item => !item.bot);
        GameObject m_obj = new GameObject(PhotonNetwork.playerName);
        m_obj.AddComponent<Player>();
        _Game.m_listplayer.Add(new PlayerView { PlayerName = PhotonNetwork.playerName, team = m_team, skin = m_skin });
    }

    public void CreateBotOffline(int m_idteam)
    {
        int m_number = _Game.m_listplayer.FindAll(item => item.bot).Count + 1;
        _Game.m_listplayer.Add(new PlayerView { PlayerName = "Bot " + m_number, team = (Team)m_idteam, plType = PlType.Bot });
    }

    public void RemoveBot(int m_idteam)
    {
        PlayerView m_bot = _Game.m_listplayer.FindLast(item => item.bot && (int)item.team == m_idteam);
        if (m_bot != null)
        {
            _Game.m_listplayer.Remove(m_bot);
        }
    }

    /// <summary>
    /// The bots of a PVBOT match are the terrorists.
    /// </summary>
    public void AddBot(int m_number)
    {
        for (int i = 0; i < m_number; i++)
        {
            CreateBotOffline(1);
        }
    }
}
