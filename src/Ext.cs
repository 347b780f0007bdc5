using UnityEngine;

public static class Ext
{
    public static void SetActive(this Component m_component, bool m_value)
    {
        m_component.gameObject.SetActive(m_value);
    }
}
