/*
 * Sells reward boxes for diamonds from the shop menu. GetShopBox uses the grade string to pick a
 * price and a box counter. It deducts diamonds and adds boxes on the shared user record, then
 * refreshes the diamond label, the matching RewardBox icon and its open-button sprite. A
 * successful purchase is saved through the DynamoDB wrapper, with GetShopBoxCompletePopup as the
 * success callback; otherwise a not-enough-diamonds notice appears under the Shop object. Start
 * fills User and Awsddb, but WaveMenu is not assigned here and must already be set before a
 * purchase.
 */
using UnityEngine;

public class ShopBoxGoods : MonoBehaviour
{
    public UserInfo User;
    public AWSDynamoDB Awsddb;
    public yWaveSettingMenu WaveMenu;

    // Use this for initialization
    void Start()
    {
        // Start overwrites whatever these fields held with the user and DynamoDB objects from the
        // shared DB instance.
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GetShopBox(string grade)
    {
        // Stays false for any grade string not matched below, so an unknown grade falls through to
        // the not-enough-diamonds notice.
        bool isSuccessBuy = false;
        GameObject rewardBoxObj = null;
        // Found on every call; its RewardBoxBtn entries are indexed 0 to 3 in the order Normal,
        // Rare, Unique, Artifact.
        RewardBoxSettingMenu rewardBoxComponent = FindObjectOfType<RewardBoxSettingMenu>();

        switch (grade)
        {
            case "Normal":
                // The check uses <, so exactly 300 diamonds is enough: with 350, the player gets
                // 10 Normal boxes and 50 diamonds remain, while 299 leads to the notice.
                if (User.UserHaveProperty.UserDiamond < 300)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    // Counts and diamonds change in memory first; the save call after the switch
                    // is what persists them.
                    User.UserHaveRewardBoxCnt.NormalBoxCnt += 10;
                    User.UserHaveProperty.UserDiamond -= 300;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();

                    // The icon is looked up by scene object name, so RewardBox1 to RewardBox4 must
                    // exist and match Normal, Rare, Unique and Artifact in that order.
                    rewardBoxObj = GameObject.Find("RewardBox1");
                    rewardBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.NormalBoxCnt.ToString();
                    // Both the label and the stored count get the new total so the icon shows and
                    // holds the same number.
                    rewardBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.NormalBoxCnt;
                    rewardBoxComponent.RewardBoxBtn[0].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                }
                break;
            case "Rare":
                if (User.UserHaveProperty.UserDiamond < 500)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    User.UserHaveRewardBoxCnt.RareBoxCnt += 10;
                    User.UserHaveProperty.UserDiamond -= 500;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();

                    rewardBoxObj = GameObject.Find("RewardBox2");
                    rewardBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.RareBoxCnt.ToString();
                    rewardBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.RareBoxCnt;
                    rewardBoxComponent.RewardBoxBtn[1].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                }
                break;
            case "Unique":
                if (User.UserHaveProperty.UserDiamond < 1000)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    User.UserHaveRewardBoxCnt.UniqueBoxCnt += 10;
                    User.UserHaveProperty.UserDiamond -= 1000;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                    rewardBoxObj = GameObject.Find("RewardBox3");
                    rewardBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                    rewardBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
                    rewardBoxComponent.RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                }
                break;
            case "Artifact":
                if (User.UserHaveProperty.UserDiamond < 3000)
                {
                    isSuccessBuy = false;
                }
                else
                {
                    isSuccessBuy = true;
                    // Unlike the other grades, an Artifact purchase adds a single box for its 3000
                    // diamonds.
                    User.UserHaveRewardBoxCnt.ArtifactBoxCnt++;
                    User.UserHaveProperty.UserDiamond -= 3000;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();

                    rewardBoxObj = GameObject.Find("RewardBox4");
                    rewardBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
                    rewardBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;
                    rewardBoxComponent.RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                }
                break;
        }

        if (isSuccessBuy)
        {
            // Only a successful purchase is saved; the confirmation popup comes from the success
            // callback once the save completes.
            Awsddb.DdbSaveUserInfo(GetShopBoxCompletePopup, Awsddb.DDbDefaultFail, false);        
        }
        else
        {
            GameObject loadObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popupObj = loadObj.GetComponent<PopupCommonNotice>();
            popupObj.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popupObj.LabelDescript.text = Localization.dictionary["NotDiamonds"][User.UserLenguage].ToString();
            // Assigning parent keeps the world transform, so scale and local position are reset
            // afterwards to place the popup inside Shop.
            loadObj.transform.parent = GameObject.Find("Shop").transform;
            loadObj.transform.localScale = Vector3.one;
            loadObj.transform.localPosition = new Vector3(0, 0, -300);
        }       
    }

    /// <summary>
    /// Success callback of the save: sets the server state to GETINFOSUCCESS, then shows the
    /// purchase-complete notice, built the same way as the failure notice.
    /// </summary>
    public void GetShopBoxCompletePopup()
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
