/*
 * Purchase popup opened by UIItemShop.ClickItem with a price, a gun id and the item. On enable it
 * shows the price. BUY spends saved Gold to unlock gun 31 or 43, then refreshes the item, closes
 * itself and updates the gold label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIpopupbuy : MonoBehaviour {
    public int goldneed;
    public int idgun;
    public Text m_txtnogold;
    public Text m_txtgold;
    public Text m_txtgoldshow;
    public UIItemShop m_item;
    void OnEnable()
    {
        m_txtgold.text = "Price: " + goldneed.ToString() + "$";
        m_txtnogold.text = string.Empty;
    }
    public void BUY()
    {
        int gold = PlayerPrefs.GetInt("Gold");
        // For example, 500 gold spent on a 300 gun leaves 200 saved under Gold.
        if (goldneed <= gold)
        {
            switch (idgun)
            {
                case 31:
                    gold -= goldneed;
                    PlayerPrefs.SetInt("Gold", gold);
                    PlayerPrefs.SetInt("UnlockGun31", 1);
                    break;
                case 43:
                    gold -= goldneed;
                    PlayerPrefs.SetInt("Gold", gold);
                    PlayerPrefs.SetInt("UnlockGun43", 1);
                    break;
                // For other ids nothing is deducted or unlocked, yet the steps after the switch
                // still run.
                default:
                    break;
            }
            PlayerPrefs.SetInt("NumberGunUnlock", 2);
            PlayerPrefs.Save();
            m_item.UpdateIteam();
            gameObject.SetActive(false);
            m_txtgoldshow.text = gold.ToString();
        }
        else
        {
            m_txtnogold.text = "Not enough money!";
        }
    }
    public void No(GameObject m_g)
    {
        m_g.SetActive(false);
    }
}
