using UnityEngine;

/// <summary>
/// Base of the match's behaviours: each static is the loaded scene's instance, found when read and
/// found again once the old one is destroyed.
/// </summary>
public class Bs : Photon.MonoBehaviour
{
    private static Game m_game;
    private static ObsCamera m_obsCamera;
    private static Player m_player;
    private static TeamSelectGui m_teamSelectGui;

    public static Game _Game
    {
        get
        {
            if (m_game == null)
            {
                m_game = FindObjectOfType<Game>();
            }
            return m_game;
        }
    }

    public static ObsCamera _ObsCamera
    {
        get
        {
            if (m_obsCamera == null)
            {
                m_obsCamera = FindObjectOfType<ObsCamera>();
            }
            return m_obsCamera;
        }
    }

    public static Player _Player
    {
        get
        {
            if (m_player == null)
            {
                m_player = FindObjectOfType<Player>();
            }
            return m_player;
        }
    }

    public static TeamSelectGui _TeamSelectGui
    {
        get
        {
            if (m_teamSelectGui == null)
            {
                m_teamSelectGui = FindObjectOfType<TeamSelectGui>();
            }
            return m_teamSelectGui;
        }
    }
}
