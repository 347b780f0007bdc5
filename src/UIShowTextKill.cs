/*
 * Adds a line to the kill feed. SpawnText instantiates the line prefab at this object's position,
 * parents it under m_posspawn, mirrors it on x, and passes the killer, victim and gun icon to its
 * UITextKill, which later removes itself. Gun ids 31, 43 and 47 each pick their own sprite; idgun
 * defaults to 47, and any other id spawns nothing.
 */
using UnityEngine;


public class UIShowTextKill : Photon.MonoBehaviour {

    [SerializeField]
    private Transform m_posspawn;
    [SerializeField]
    private GameObject m_prefabtxt;
    [SerializeField]
    private Sprite m_imggun31;
    [SerializeField]
    private Sprite imggun47;
    [SerializeField]
    private Sprite imggun43;
     public void SpawnText(string namekiller, string namedie,int idgun = 47)
     {
         Debug.Log("Spawn de ");
         switch (idgun)
         {
             case 31:
                 GameObject line31 = Instantiate(m_prefabtxt, this.gameObject.transform.position, Quaternion.identity)as GameObject;             
                 // Assigning parent keeps the world position, so the line starts where this object
                 // is.
                 line31.transform.parent = m_posspawn;
                 // The -1 x scale mirrors the line horizontally under its new parent.
                 line31.transform.localScale = new Vector3(-1, 1, 1);
                 line31.GetComponent<UITextKill>().ShowInfo(namekiller,namedie,m_imggun31);
                 break;
             case 43:
                 GameObject line43 = Instantiate(m_prefabtxt, this.gameObject.transform.position, Quaternion.identity)as GameObject;
                 line43.transform.parent = m_posspawn;
                 line43.transform.localScale = new Vector3(-1, 1, 1);
                 line43.GetComponent<UITextKill>().ShowInfo(namekiller, namedie, imggun43);
                 break;
             case 47:
                 GameObject line47 = Instantiate(m_prefabtxt, this.gameObject.transform.position, Quaternion.identity)as GameObject;             
                 line47.transform.parent = m_posspawn;
                 line47.transform.localScale = new Vector3(-1, 1, 1);
                 line47.GetComponent<UITextKill>().ShowInfo(namekiller,namedie,imggun47);
                 break;
             default:
                 break;
         }
     }
}
