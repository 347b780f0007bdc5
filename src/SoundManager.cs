/*
 * Plays short clips through one shared AudioSource, reached via a static Instance set in Awake;
 * PlayOneShot lets repeated calls overlap instead of cutting each other off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource[] m_listsourceaudio;
    private static SoundManager m_instance = null;
    public AudioSource m_audisource;
    public AudioClip m_soundheadshoot;
    public AudioClip m_clipsoundMenu;
    public AudioClip m_btClick;
    public AudioClip m_soundcountime;
    public static SoundManager Instance
    {
        get
        {

            return m_instance;

        }
    }

    void Awake()
    {
        m_instance = this;
    }

    void OnEnable()
    {
        // Volume comes from the stored setting only when that manager exists; otherwise the source
        // keeps its current volume.
        if (ManagerCorevalue.Instance != null)
        {
            m_audisource.volume = ManagerCorevalue.Instance.m_valuesound;
        }
    }


    public void SoundHeadShoot()
	{
        m_audisource.PlayOneShot(m_soundheadshoot);
	}

    public void SoundCountTime()
    {
        m_audisource.PlayOneShot(m_soundcountime);
    }


    public void SoundClick()
    {
        m_audisource.PlayOneShot(m_btClick);
    }

	
}
