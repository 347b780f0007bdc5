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
        get { return Found(ref m_game); }
    }

    public static ObsCamera _ObsCamera
    {
        get { return Found(ref m_obsCamera); }
    }

    public static Player _Player
    {
        get { return Found(ref m_player); }
    }

    public static TeamSelectGui _TeamSelectGui
    {
        get { return Found(ref m_teamSelectGui); }
    }

    static T Found<T>(ref T m_found) where T : Object
    {
        if (m_found == null)
        {
            m_found = FindObjectOfType<T>();
        }
        return m_found;
    }
}
