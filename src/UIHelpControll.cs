/*
 * Steps through a one-time tutorial overlay. Awake shows the first tip only while the "Help"
 * preference is 0, which is also its value when it was never saved. ShowTip4 stores 1 so later
 * runs skip the tutorial. Each step hides every tip before showing its own, and picks the T
 * variant when idteam is 1 and the SWAT variant otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHelpControll : MonoBehaviour
{

    [SerializeField]
    private GameObject m_listB1;
    [SerializeField]
    private GameObject m_listB2TeamT;
    [SerializeField]
    private GameObject m_listB2TeamSwat;
    [SerializeField]
    private GameObject m_listB3TeamT;
    [SerializeField]
    private GameObject m_listB3TeamSwat;
    [SerializeField]
    private GameObject m_listB4TeamT;
    [SerializeField]
    private GameObject m_listB4TeamSwat;
    [SerializeField]
    private GameObject m_handGroup;
    public int idteam;
    public GameObject m_btchecktip4;
    public bool m_tip3=false;

    void Awake()
    {
        if (PlayerPrefs.GetInt("Help") == 0)
        {
            ShowTip1();
        }
    }

    void Update()
    {
        // ShowTip3 only raises m_tip3. The third tip appears on the first frame where Bs._Player
        // is non-null, and the flag is then cleared so the tip shows once.
        if (m_tip3 && Bs._Player!=null)
        {
            NextStip3();
            m_tip3 = false;
        }
    }
    /// <summary>
    /// Gif control 
    /// </summary>
   public void ShowTip1()
    {
        m_listB1.SetActive(true);
    }

    public void ShowTip2()
    {
        HidenAlltip();
        if (idteam==1)
        {
            m_listB2TeamT.SetActive(true);
        }
        else
        {
            m_listB2TeamSwat.SetActive(true);
        }
    }

    public void NextStip3()
    {
        HidenAlltip();
        m_handGroup.SetActive(true);
        // HidenAlltip leaves the tip-4 button alone, so it stays visible until ShowTip4 hides it.
        m_btchecktip4.SetActive(true);
        if (idteam == 1)
        {
            m_listB3TeamT.SetActive(true);
        }
        else
        {
            m_listB3TeamSwat.SetActive(true);
        }
    }
    public void ShowTip3()
    {
        HidenAlltip();
        m_tip3 = true;
    }

    public void ShowTip4()
    {
        HidenAlltip();
        if (idteam == 1)
        {
            m_listB4TeamT.SetActive(true);
        }
        else
        {
            m_listB4TeamSwat.SetActive(true);
        }
        PlayerPrefs.SetInt("Help", 1);
        // The last tip is hidden after two seconds.
        StartCoroutine(OffAll());
        m_btchecktip4.SetActive(false);
    }

    IEnumerator OffAll()
    {
        yield return new WaitForSeconds(2f);
        HidenAlltip();
    }


    public void HidenAlltip()
    {
        m_listB2TeamT.SetActive(false);
        m_listB2TeamSwat.SetActive(false);
        m_listB3TeamSwat.SetActive(false);
        m_listB3TeamT.SetActive(false);
        m_handGroup.SetActive(false);
        m_listB1.SetActive(false);
        m_listB4TeamT.SetActive(false);
        m_listB4TeamSwat.SetActive(false);
    }
}
