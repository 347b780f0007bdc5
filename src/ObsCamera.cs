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
        m_cammode = m_cammode == CamMode.Free ? CamMode.thirdPerson2 : m_cammode + 1;
    }
}
