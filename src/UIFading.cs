/*
 * Fades a white text toward transparent while enabled, then deactivates its own GameObject;
 * OnEnable restores full alpha for the next showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFading : MonoBehaviour
{
    [SerializeField]
    private Text m_txtText;
    private float m_timecount;
    private float m_alpha=1;

    void OnEnable()
    {
       m_alpha = 1;
        
    }
    // Update is called once per frame
    void Update()
    {

       m_timecount += Time.deltaTime;
        // Alpha drops by 0.01 every 0.05 s, so reaching 0.3 takes 70 steps, about 3.5 s.
        if (m_timecount>=0.05f)
        {
            m_alpha -= 0.01f;
            m_txtText.color = new Color(1, 1, 1, m_alpha);
            m_timecount = 0;
        }

        if (m_alpha<=0.3f)
        {
            this.gameObject.SetActive(false);
        }
    }
}
