using UnityEngine;

public static class Ext
{
    /// <summary>
    /// Shows or hides the component's object.
    /// </summary>
    public static void SetActive(this Component m_component, bool m_value)
    {
        m_component.gameObject.SetActive(m_value);
    }
}
