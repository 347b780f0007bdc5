using UnityEngine;

/// <summary>
/// The match camera: plays the match sounds and steps through the camera modes.
/// </summary>
public class ObsCamera : Bs
{
    public bool m_popupshow;
    public CamMode m_cammode;

    public AudioSource audio
    {
        get { return GetComponent<AudioSource>(); }
    }

    /// <summary>
    /// Moves to the next mode, back to the first after the last.
    /// </summary>
    public void ChangeCameraMode()
    {
        if (m_cammode == CamMode.Free)
        {
            m_cammode = CamMode.thirdPerson2;
        }
        else
        {
            m_cammode++;
        }
    }
}
