/*
 * Shows a diamond-purchase confirmation popup for one grade of box and, when the player accepts,
 * passes the grade to ShopBoxGoodsMng. StringShopBoxGrade drives both the popup text and the
 * price, and a grade GetPriceShopBox does not know shows an empty price.
 */
using UnityEngine;

public class ShopBox : MonoBehaviour
{
    public ShopBoxGoods ShopBoxGoodsMng;
    public string StringShopBoxGrade = string.Empty;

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

        string temp = string.Empty;
        // Every grade except Artifact gets " X10" after its name, giving for example "Rare  X10"
        // with two spaces.
        if(StringShopBoxGrade != "Artifact")
        {
            temp = " X10";
        }

        popupObj.LabelDescript.text = string.Format(Localization.dictionary["PurchaseItemToDia"][DB.Instance.USER.UserLenguage],
                                                                              StringShopBoxGrade + " " + temp,
                                                                              Localization.dictionary["Box"][DB.Instance.USER.UserLenguage],
                                                                              GetPriceShopBox(),
                                                                              Localization.dictionary["Diamond"][DB.Instance.USER.UserLenguage]);

        // The purchase happens only through this callback. The popup is parented under the scene
        // object named Shop, so that object must exist.
        popupObj.YesFunc = GetBoxAgree;
        loadObj.transform.parent = GameObject.Find("Shop").transform;
        loadObj.transform.localScale = Vector3.one;
        loadObj.transform.localPosition = new Vector3(0, 0, -300);
    }

    public void GetBoxAgree()
    {
        ShopBoxGoodsMng.GetShopBox(StringShopBoxGrade);
    }

    public string GetPriceShopBox()
    {
        string temp = string.Empty;
        // Diamond prices as strings: Normal 300, Rare 500, Unique 1000, Artifact 3000; any other
        // grade returns the empty string.
        switch (StringShopBoxGrade)
        {
            case "Normal" :
                temp = "300";
            break;
            case "Rare":
                temp = "500";
                break;
            case "Unique":
                temp = "1000";
                break;
            case "Artifact":
                temp = "3000";
                break;
        }

        return temp;
    }
}
