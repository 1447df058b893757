/*
 * Exchanges diamonds for gold in the shop. GetShopGold accepts only four pack sizes, 1000, 10000,
 * 30000 and 100000 gold, which cost 50, 450, 1200 and 3500 diamonds. With enough diamonds it
 * updates both balances and the WaveMenu labels, then saves the user info through the DynamoDB
 * wrapper with GetShopGoldCompletePopup as the success callback. Any other amount, or a short
 * balance, shows the not-enough-diamonds notice instead. Start fills User and Awsddb from the
 * shared DB instance, so it must run before a purchase.
 */
using UnityEngine;

public class ShopGoldGoods : MonoBehaviour
{
    public UserInfo User;
    public AWSDynamoDB Awsddb;
    public yWaveSettingMenu WaveMenu;

    // Use this for initialization
    void Start()
    {
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GetShopGold(int amount)
    {
        // Stays false for any amount not listed in the switch, so for example 5000 ends in the
        // not-enough-diamonds notice.
        bool isSuccessBuy = false;

        switch(amount)
        {
            case 1000 :
                // Exactly 50 diamonds is enough: with 120 diamonds and 200 gold, this pack leaves
                // 70 diamonds and 1200 gold.
                if (User.UserHaveProperty.UserDiamond < 50)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    // Bigger packs give more gold per diamond: this one gives 20 per diamond,
                    // while the 100000 pack gives about 28.6.
                    User.UserHaveProperty.UserDiamond -= 50;
                    User.UserHaveProperty.UserGold += 1000;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                    WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                }
            break;
            case 10000 :
                if (User.UserHaveProperty.UserDiamond < 450)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    User.UserHaveProperty.UserDiamond -= 450;
                    User.UserHaveProperty.UserGold += 10000;
                    // Both labels are refreshed right away, before the save call, so the screen
                    // shows the new balances even while the save is still pending.
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                    WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                }
            break;
            case 30000 :
                if (User.UserHaveProperty.UserDiamond < 1200)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    User.UserHaveProperty.UserDiamond -= 1200;
                    User.UserHaveProperty.UserGold += 30000;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                    WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                }
            break;
            case 100000 :
                if (User.UserHaveProperty.UserDiamond < 3500)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    User.UserHaveProperty.UserDiamond -= 3500;
                    User.UserHaveProperty.UserGold += 100000;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                    WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                }
            break;
        }

        if (isSuccessBuy)
        {
            // Balances have already changed in memory; the complete popup appears only from the
            // success callback once the save finishes.
            Awsddb.DdbSaveUserInfo(GetShopGoldCompletePopup, Awsddb.DDbDefaultFail, false);

        }
        else
        {
            GameObject loadObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popupObj = loadObj.GetComponent<PopupCommonNotice>();
            popupObj.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popupObj.LabelDescript.text = Localization.dictionary["NotDiamonds"][User.UserLenguage].ToString();
            // Assigning parent keeps the world transform, so scale and local position are reset to
            // place the notice inside Shop.
            loadObj.transform.parent = GameObject.Find("Shop").transform;
            loadObj.transform.localScale = Vector3.one;
            loadObj.transform.localPosition = new Vector3(0, 0, -300);
        }       
    }

    /// <summary>
    /// Success callback of the save: sets the server state to GETINFOSUCCESS and shows the
    /// PurchaseOk notice in the user's language.
    /// </summary>
    public void GetShopGoldCompletePopup()
    {
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        GameObject loadObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice popupObj = loadObj.GetComponent<PopupCommonNotice>();
        popupObj.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        popupObj.LabelDescript.text = Localization.dictionary["PurchaseOk"][User.UserLenguage].ToString();
        loadObj.transform.parent = GameObject.Find("Shop").transform;
        loadObj.transform.localScale = Vector3.one;
        loadObj.transform.localPosition = new Vector3(0, 0, -300);
    }
}
