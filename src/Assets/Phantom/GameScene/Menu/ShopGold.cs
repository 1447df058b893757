/*
 * Clicking opens a confirmation popup quoting ShopGoldAmount and its diamond price, and accepting
 * passes that amount to ShopGoldGoodsMng.GetShopGold.
 */
using UnityEngine;

public class ShopGold : MonoBehaviour
{
    public int ShopGoldAmount;
    public ShopGoldGoods ShopGoldGoodsMng;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        GameObject loadObj = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
        PopupCommonNotice2 popupObj = loadObj.GetComponent<PopupCommonNotice2>();
        popupObj.LabelName.text = Localization.dictionary["NOTICE"][DB.Instance.USER.UserLenguage];
        // The shared purchase template is filled with the gold amount, the localized word for
        // gold, the price and the localized word for diamond.
        popupObj.LabelDescript.text = string.Format(Localization.dictionary["PurchaseItemToDia"][DB.Instance.USER.UserLenguage],
                                                                            ShopGoldAmount.ToString(),
                                                                            Localization.dictionary["Gold"][DB.Instance.USER.UserLenguage],
                                                                            GetPriceShopGold(),
                                                                            Localization.dictionary["Diamond"][DB.Instance.USER.UserLenguage]);

        popupObj.YesFunc = GetGoldAgree;
        // Requires a scene object named Shop; the popup gets unit scale and sits in front at z
        // -300.
        loadObj.transform.parent = GameObject.Find("Shop").transform;
        loadObj.transform.localScale = Vector3.one;
        loadObj.transform.localPosition = new Vector3(0, 0, -300);
    }

    public void GetGoldAgree()
    {
        ShopGoldGoodsMng.GetShopGold(ShopGoldAmount);
    }

    public string GetPriceShopGold()
    {
        string temp = string.Empty;
        // Only four amounts are priced: 1000 costs 50, 10000 costs 450, 30000 costs 1200 and
        // 100000 costs 3500 diamonds; any other amount yields an empty price string.
        switch (ShopGoldAmount)
        {
            case 1000 :
                temp = "50";
                break;
            case 10000:
                temp = "450";
                break;
            case 30000:
                temp = "1200";
                break;
            case 100000:
                temp = "3500";
                break;
        }

        return temp;
    }
}
