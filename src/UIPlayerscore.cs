/*
 * Fills one scoreboard row, highlights the local player's row in yellow, and copies that player's
 * kills and deaths into Bs._Game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerscore : MonoBehaviour
{
    [SerializeField]
    private Text m_txtNameplayer, m_txtkill, m_txtdeath, m_txtping, m_txtfps;

    public void ShowInfor(string name, int kill, int death, int ping, int fps)
    {
        // The local row is found by comparing names, so every row with the same name as the local
        // player is highlighted and updates Bs._Game.
        if (name == PhotonNetwork.playerName)
        {
            m_txtNameplayer.color = Color.yellow;
            m_txtfps.color = Color.yellow;
            m_txtdeath.color = Color.yellow;
            m_txtkill.color = Color.yellow;
            m_txtping.color = Color.yellow;
            Bs._Game.m_kill = kill;
            Bs._Game.m_deaths = death;

        }
        m_txtNameplayer.text = name;
        m_txtkill.text = kill.ToString();
        m_txtdeath.text = death.ToString();
        m_txtping.text = ping.ToString();
        m_txtfps.text = fps.ToString();
    }
}
