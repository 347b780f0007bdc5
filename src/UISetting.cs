using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings panel bound to ManagerCorevalue. On enable the aim-speed and sound sliders load the
/// stored values. Each change handler writes its slider back, and the sound handler also applies
/// the volume to m_audio.
/// </summary>
public class UISetting : MonoBehaviour {

    [SerializeField]
    private Slider m_valueaim;
    [SerializeField]
    private Slider m_valuesound;
    public float m_value;
    public AudioSource m_audio;
    void OnEnable()
    {
        m_valueaim.value  = ManagerCorevalue.Instance.m_speedaim;
        m_valuesound.value = ManagerCorevalue.Instance.m_valuesound;
    }
    public void Changervalueaim()
    {
        ManagerCorevalue.Instance.m_speedaim = m_valueaim.value;
    }
    public void ChangerSoundValue()
    {
        ManagerCorevalue.Instance.m_valuesound = m_valuesound.value;
        m_audio.volume = ManagerCorevalue.Instance.m_valuesound;
    }
}
