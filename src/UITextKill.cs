/*
 * Fills a kill-feed line's killer name, victim name and gun icon through ShowInfo. Each time the
 * object is enabled it starts a coroutine that destroys the object after the delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Kill-feed line that destroys itself 3.5 seconds after it is activated.
/// </summary>
public class UITextKill : MonoBehaviour {

    [SerializeField]
    private Text m_txtkiller;
    [SerializeField]
    private Text m_txtdie;
    [SerializeField]
    private Image m_imageGun;
    void OnEnable()
    {
        // Unity stops the coroutine if the object is disabled, and the next enable starts a fresh
        // full wait.
        StartCoroutine(off());
    }
    public void ShowInfo(string namekiller, string namedeath,Sprite typpegun)
    {
        m_txtkiller.text = namekiller;
        m_txtdie.text = namedeath;
        m_imageGun.sprite = typpegun;
    }
    IEnumerator off()
    {
        yield return new WaitForSeconds(3.5F);
        Destroy(gameObject);

    }
}
