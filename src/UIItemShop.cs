using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop entry for one gun. On enable it shows the price, name and picture, and for guns 31 and 43
/// it reads a saved unlock flag to show the gun as owned or locked. ClickItem hands the price, the
/// id and this entry to a UIpopupbuy, which calls UpdateIteam back after a successful purchase.
/// </summary>
public class UIItemShop : MonoBehaviour {
    public GameObject m_lockimg;
    public Text m_txtnamegun;
    public Text m_txtPrice;
    public Image m_imageGun;
    public Button m_btIteam;
    public int goldbuy;
    public Sprite m_avatargun;
    public string m_namegun;
    public int gunid;
    void OnEnable()
    {
        m_txtPrice.text = goldbuy.ToString() + "$";
        m_txtnamegun.text = m_namegun;
        m_imageGun.sprite = m_avatargun;
        // Only ids 31 and 43 have unlock keys; other ids keep the lock image state they already
        // had.
        switch (gunid)
        {
            case 31:
                // GetInt returns 0 for a missing key, so a gun that was never bought shows as
                // locked.
                if (PlayerPrefs.GetInt("UnlockGun31") == 1)
                {
                    m_lockimg.SetActive(false);
                    m_txtPrice.text = "Unlock";
                    m_btIteam.interactable = false;
                }
                else
                {
                    m_lockimg.SetActive(true);
                }
                break;
            case 43:
                if (PlayerPrefs.GetInt("UnlockGun43") == 1)
                {
                    m_lockimg.SetActive(false);
                    m_txtPrice.text = "Unlock";
                    m_btIteam.interactable = false;
                }
                else
                {
                    m_lockimg.SetActive(true);
                }
                break;
            default:
                break;
        }
    }
    public void UpdateIteam()
    {
        m_lockimg.SetActive(false);
        m_txtPrice.text = "Unlock";
        m_btIteam.interactable = false;
    }
    public void ClickItem(GameObject g)
    {
        UIpopupbuy popup = g.GetComponent<UIpopupbuy>();
        popup.goldneed = goldbuy;
        popup.idgun = gunid;
        // The popup is filled before SetActive(true) because its OnEnable reads goldneed to show
        // the price.
        popup.m_item = this;
        g.SetActive(true);
    }
}
