using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop tab switcher: Sellect with "Map" shows the map panel and hides the gun panel, "Guns" does
/// the reverse, and any other string changes nothing.
/// </summary>
public class UISHop : MonoBehaviour {

    [SerializeField]
    GameObject m_objmap;
    [SerializeField]
    GameObject m_objgun;
    static Dictionary<string,int> ge;

    public void Sellect(string name)
    {
        switch (name)
        {
            case "Map":
                m_objmap.SetActive(true);
                m_objgun.SetActive(false);
                break;
            case "Guns":
                m_objmap.SetActive(false);
                m_objgun.SetActive(true);
                break;
            default:
                break;
        }
    }
    
}
