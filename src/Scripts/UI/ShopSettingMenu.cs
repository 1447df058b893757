/*
 * Runs the in-app shop on Unity IAP. Awake registers eight consumable products and starts store
 * initialization, and OnInitialized keeps the controller that the Buy methods need. A shop button
 * calls a StartBuy method, which opens a confirmation popup through PopupInAppPurchaseCheck and
 * stores the chosen key in purchaseAgreeName. The popup's Yes button runs PurchaseAgree, which
 * maps that same key to a store purchase. When the store reports the purchase, ProcessPurchase
 * uses the stored key to grant rewards and refresh the UI, then saves the user to DynamoDB and
 * shows a thank-you popup once the save succeeds.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.Purchasing.Security;


[AddComponentMenu("Unity IAP/Demo")]
public class ShopSettingMenu : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Set only in OnInitialized. The Buy methods call products.WithID and InitiatePurchase on it,
    /// so they can run only after store initialization has succeeded.
    /// </summary>
    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;
    private IMoolahExtension m_MoolahExtensions;
    private ISamsungAppsExtensions m_SamsungExtensions;
    private IMicrosoftExtensions m_MicrosoftExtensions;
    private IExtensionProvider m_ExtensionProvider; // The store-specific Purchasing subsystems.

    private bool m_IsGooglePlayStoreSelected;
    private bool m_IsSamsungAppsStoreSelected;
    private bool m_IsCloudMoolahStoreSelected;
    private string m_LastTransationID;
    private string m_LastReceipt;
    private string m_CloudMoolahUserName;
    private bool m_IsLoggedIn;
    private bool m_PurchaseInProgress;
    private Selectable m_InteractableSelectable; // Optimization used to reduce GC allocations.
    private int m_SelectedItemIndex = -1; // -1 == no product

    //INIT
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.

        m_Controller = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_ExtensionProvider = extensions;

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Cleared as soon as the store hands back any purchase.
        m_PurchaseInProgress = false;

                // The reward is chosen by purchaseAgreeName, the key that PopupInAppPurchaseCheck
                // stored when the confirmation popup opened, not by the product in e. For example,
                // after the player confirms "IAPDiamond600", this method adds 600 to UserDiamond.
                // A key that matches no case grants nothing, but the save below still runs.
                switch (purchaseAgreeName)
                {
                    // Starter pack A gives 5000 gold, 10000 soul stones, 10 unique boxes and one
                    // "S" DEFENDER monster, then marks the pack as sold.
                    case "IAPStartA":
                        User.UserHaveProperty.UserGold += 5000;
                        User.UserHaveProperty.UserSoulStone += 10000;
                        WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                        WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
                        User.UserHaveRewardBoxCnt.UniqueBoxCnt += 10;


                        // The box icon is looked up by object name, and both its label and its
                        // RewardBoxCnt are copied from UniqueBoxCnt, so the icon shows the new
                        // total rather than the amount added.
                        RewardBoxTemp = GameObject.Find("RewardBox3");
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;

            
       
                        // RewardBoxBtn index 2 is the button paired with the "RewardBox3" icon
                        // updated just above.
                        GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName
                            = "ui_btn_open10";

                        // The counter is raised before the id is built, so the value passed to
                        // UnitCodeToMonsterdata combines UserGoogleId with a count that no earlier
                        // monster was given.
                        User.UserMonsterUniqueNumCnt++;
                        HaveMonster newMonster1 = COMMON.UnitCodeToMonsterdata(UNITCODE.DEFENDER, "S", User.UserGoogleId + User.UserMonsterUniqueNumCnt);

                        // The monster goes into the owned list, is recorded by its MonsterCode
                        // through GettedMonsterListAdd, and is then handed to the wave menu as a
                        // rest unit.
                        User.UserHaveMonsterList.MonsterList.Add(newMonster1);
                        User.GettedMonsterListAdd(newMonster1.MonsterCode);
                    
                        WaveMenu.AddRestUnits(newMonster1);

                        // "YesSaled" must match exactly the string that Start and
                        // StartBuyStarterPackageA test, or the pack can be offered again.
                        User.UserSaledStarterPackageA = "YesSaled";

                        // Shows the sold-out overlay at once, without waiting for the next Start.
                        SoldOutImgObjStarterA.SetActive(true);
                    break;

                    // Starter pack B gives ten times pack A's gold and soul stones, the same 10
                    // unique boxes, one artifact box and one "S" ACHER monster.
                    case "IAPStartB":
                        User.UserHaveProperty.UserGold += 50000;
                        User.UserHaveProperty.UserSoulStone += 100000;
                        WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                        WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
                        User.UserHaveRewardBoxCnt.UniqueBoxCnt += 10;
                   
                        RewardBoxTemp = GameObject.Find("RewardBox3");
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;


                        GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName
                            = "ui_btn_open10";

                        // The artifact box count is mirrored into the "RewardBox4" icon and the
                        // button at RewardBoxBtn index 3.
                        User.UserHaveRewardBoxCnt.ArtifactBoxCnt++;

                        RewardBoxTemp = GameObject.Find("RewardBox4");
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;

                        GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName
                           = "ui_btn_open10";

                        User.UserMonsterUniqueNumCnt++;
                        HaveMonster newMonster2 = COMMON.UnitCodeToMonsterdata(UNITCODE.ACHER, "S", User.UserGoogleId + User.UserMonsterUniqueNumCnt);

                        User.UserHaveMonsterList.MonsterList.Add(newMonster2);
                        User.GettedMonsterListAdd(newMonster2.MonsterCode);

                        WaveMenu.AddRestUnits(newMonster2);

                        User.UserSaledStarterPackageB = "YesSaled";

                        SoldOutImgObjStarterB.SetActive(true);
                        break;

                    // Starter pack C gives the same currency and unique boxes as B, plus 3
                    // artifact boxes and two "S" monsters, a DEFENDER and an ACHER.
                    case "IAPStartC":
                        User.UserHaveProperty.UserGold += 50000;
                        User.UserHaveProperty.UserSoulStone += 100000;
                        WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                        WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
                        User.UserHaveRewardBoxCnt.UniqueBoxCnt += 10;

                        RewardBoxTemp = GameObject.Find("RewardBox3");
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;


                        GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName
                            = "ui_btn_open10";

                        // Adds 3 here, where pack B adds 1.
                        User.UserHaveRewardBoxCnt.ArtifactBoxCnt+=3;


                        RewardBoxTemp = GameObject.Find("RewardBox4");
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
                        RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;

                        GameObject.FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName
                           = "ui_btn_open10";

                        User.UserMonsterUniqueNumCnt++;
                        HaveMonster newMonster3 = COMMON.UnitCodeToMonsterdata(UNITCODE.DEFENDER, "S", User.UserGoogleId + User.UserMonsterUniqueNumCnt);

                        User.UserHaveMonsterList.MonsterList.Add(newMonster3);
                        User.GettedMonsterListAdd(newMonster3.MonsterCode);

                        WaveMenu.AddRestUnits(newMonster3);


                        // The second increment gives newMonster4 its own id. For example, a
                        // counter at 7 becomes 8 for the defender and 9 for the archer.
                        User.UserMonsterUniqueNumCnt++;

                        HaveMonster newMonster4 = COMMON.UnitCodeToMonsterdata(UNITCODE.ACHER, "S", User.UserGoogleId + User.UserMonsterUniqueNumCnt);

                        User.UserHaveMonsterList.MonsterList.Add(newMonster4);
                        User.GettedMonsterListAdd(newMonster4.MonsterCode);

                        WaveMenu.AddRestUnits(newMonster4);
                        User.UserSaledStarterPackageC = "YesSaled";

                        SoldOutImgObjStarterC.SetActive(true);
                        break;

                    // Each diamond case adds exactly the amount in its key and refreshes only the
                    // diamond label.
                    case "IAPDiamond100":
                        User.UserHaveProperty.UserDiamond += 100;
                        WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                        break;

                    case "IAPDiamond600":
                        User.UserHaveProperty.UserDiamond += 600;
                        WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                        break;

                    case "IAPDiamond1400":
                        User.UserHaveProperty.UserDiamond += 1400;
                        WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                        break;

                    case "IAPDiamond8500":
                        User.UserHaveProperty.UserDiamond += 8500;
                        WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                        break;

                    case "IAPDiamond20000":
                        User.UserHaveProperty.UserDiamond += 20000;
                        WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
                        break;

                }

                // Runs after every case, including an unmatched key. GetShopDiamondCompletePopup
                // is the success callback and DDbDefaultFail is the failure callback.
                Awsddb.DdbSaveUserInfo(GetShopDiamondCompletePopup, Awsddb.DDbDefaultFail, false);

                // Return a flag indicating whether this product has completely been received, or if the application needs 
                // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
                // saving purchased products to the cloud, and when that save is delayed. 

        return PurchaseProcessingResult.Complete;

    }

    /// <summary>
    /// Success callback for the save in ProcessPurchase, so it runs for starter packs as well as
    /// diamonds. It resets the server state to NONE, then builds a localized thank-you notice from
    /// the UI/PopupCommonNotice prefab.
    /// </summary>
    public void GetShopDiamondCompletePopup()
    {
        User.ChangeServerState(UserInfo.SERVERSTATE.NONE);

        GameObject go = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice PopupMessage = go.GetComponent<PopupCommonNotice>();


        PopupMessage.LabelName.text = Localization.dictionary["THANKYOU"][User.UserLenguage];
        PopupMessage.LabelDescript.text = Localization.dictionary["PurchaseOk"][User.UserLenguage];

        // Parenting keeps the world transform, so scale and local position are set afterwards to
        // place the popup centred in x and y under the "Shop" object.
        go.transform.parent = GameObject.Find("Shop").transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, -300);
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// Builds the product catalog and starts initialization. The store answers later, through
    /// OnInitialized or OnInitializeFailed on this object, so the Buy methods may not work right
    /// after Awake.
    /// </summary>
    public void Awake()
    {
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        // True only on Android when the purchasing module's androidStore is GooglePlay.
        m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;
    
        // Each product uses the same id for the store-independent id and the Google Play id. These
        // ids are the ones the Buy methods pass to WithID, so renaming one requires changing both
        // places.
        builder.AddProduct("starterpack_a",
            ProductType.Consumable, new IDs{
   		            { "starterpack_a", GooglePlay.Name }
            });

        builder.AddProduct("starterpack_b",
            ProductType.Consumable, new IDs{
   		            { "starterpack_b", GooglePlay.Name }
            });


        builder.AddProduct("starterpack_c",
            ProductType.Consumable, new IDs{
   		            { "starterpack_c", GooglePlay.Name }
            });

        builder.AddProduct("diamond_100",
            ProductType.Consumable, new IDs{
   		            { "diamond_100", GooglePlay.Name }
            });

        builder.AddProduct("diamond_600",
            ProductType.Consumable, new IDs{
   		            { "diamond_600", GooglePlay.Name }
            });
        builder.AddProduct("diamond_1400",
            ProductType.Consumable, new IDs{
   		            { "diamond_1400", GooglePlay.Name }
            });

        builder.AddProduct("diamond_8500",
            ProductType.Consumable, new IDs{
   		            { "diamond_8500", GooglePlay.Name }
            });
        builder.AddProduct("diamond_20000",
                 ProductType.Consumable, new IDs{
                    { "diamond_20000", GooglePlay.Name }
            });

        // Registers this component as the IStoreListener that receives the initialization and
        // purchase callbacks.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// User and Awsddb are taken from DB.Instance here and replace any values set in the inspector.
    /// StartBuy, PopupInAppPurchaseCheck and ProcessPurchase all read User, so they depend on Start
    /// having run. Starter packs already marked "YesSaled" show their sold-out overlay.
    /// </summary>
    void Start()
    {
        
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;

        if (User.UserSaledStarterPackageA == "YesSaled")
        {
            SoldOutImgObjStarterA.SetActive(true);
        }

        if (User.UserSaledStarterPackageB == "YesSaled")
        {
            SoldOutImgObjStarterB.SetActive(true);
        }

        if (User.UserSaledStarterPackageC == "YesSaled")
        {
            SoldOutImgObjStarterC.SetActive(true);
        }
    }

    public void BuyGameItem()
    {
       
    }

    /// <summary>
    /// Looks up the product by its registered id in the initialized controller and hands it to the
    /// store. The outcome arrives later in ProcessPurchase or OnPurchaseFailed. PurchaseAgree calls
    /// this after the player confirms.
    /// </summary>
    public void BuyStarterPackageA()
    {
        var product = m_Controller.products.WithID("starterpack_a");
        m_Controller.InitiatePurchase(product);

    }
    public void BuyStarterPackageB()
    {
        var product = m_Controller.products.WithID("starterpack_b");
        m_Controller.InitiatePurchase(product);

    }

    public void BuyStarterPackageC()
    {
        var product = m_Controller.products.WithID("starterpack_c");
        m_Controller.InitiatePurchase(product);

    }

	/// <summary>
	/// Like the starter pack methods, each diamond method buys only the product whose id it names.
	/// </summary>
	public void BuyGameDiamond100()
	{
		var product = m_Controller.products.WithID("diamond_100");
		m_Controller.InitiatePurchase(product);
	}

	public void BuyGameDiamond600()
	{
		var product = m_Controller.products.WithID("diamond_600");
		m_Controller.InitiatePurchase(product);
	}

	public void BuyGameDiamond1400()
	{
		var product = m_Controller.products.WithID("diamond_1400");
		m_Controller.InitiatePurchase(product);
	}

	public void BuyGameDiamond8500()
	{
		var product = m_Controller.products.WithID("diamond_8500");
		m_Controller.InitiatePurchase(product);
	}
    public void BuyGameDiamond20000()
    {
        var product = m_Controller.products.WithID("diamond_20000");
        m_Controller.InitiatePurchase(product);
    }

    public UILabel LabelTestBilling;

    /// <summary>
    /// Button entry point. A pack already marked "YesSaled" returns before any popup opens, so it
    /// cannot be bought twice through this path.
    /// </summary>
    public void StartBuyStarterPackageA()
    {
        if (User.UserSaledStarterPackageA == "YesSaled")
        {
            return;
        }

        PopupInAppPurchaseCheck("IAPStartA");

    }

    public void StartBuyStarterPackageB()
    {
        if (User.UserSaledStarterPackageB == "YesSaled")
        {
            return;
        }

        PopupInAppPurchaseCheck("IAPStartB");
    }

    public void StartBuyStarterPackageC()
    {
        if (User.UserSaledStarterPackageC == "YesSaled")
        {
            return;
        }

        PopupInAppPurchaseCheck("IAPStartC");
    }

    /// <summary>
    /// Diamond entry points have no sold-out check, so they can be bought any number of times.
    /// </summary>
    public void StartBuyGameDiamond100()
    {
        PopupInAppPurchaseCheck("IAPDiamond100");
    }

    public void StartBuyGameDiamond600()
    {
        PopupInAppPurchaseCheck("IAPDiamond600");
    }

    public void StartBuyGameDiamond1400()
    {
        PopupInAppPurchaseCheck("IAPDiamond1400");
    }

    public void StartBuyGameDiamond8500()
    {
        PopupInAppPurchaseCheck("IAPDiamond8500");
    }
    public void StartBuyGameDiamond20000()
    {
        PopupInAppPurchaseCheck("IAPDiamond20000");
    }
    public void Update()
    {
    }

    private int DiaValue;


    /// <summary>
    /// Stores the key, builds the localized name and price for the confirmation text, and opens the
    /// UI/PopupCommonNotice2 popup under "Shop". A key that matches no case leaves both texts
    /// empty, but the popup still opens.
    /// </summary>
    public void PopupInAppPurchaseCheck(string purchaseName)
    {
        string purchaseNameText = string.Empty;
        string purchasePriceText = string.Empty;
        // Shared state. PurchaseAgree and ProcessPurchase both read this later, so opening another
        // confirmation popup replaces the pending key.
        purchaseAgreeName = purchaseName;

        switch (purchaseName)
        {
            case "IAPStartA":
                purchaseNameText = "Starter Package A";
                purchasePriceText = Localization.dictionary["PriceStarterPackA"][User.UserLenguage];

                break;

            case "IAPStartB":
                purchaseNameText = "Starter Package B";
                purchasePriceText = Localization.dictionary["PriceStarterPackB"][User.UserLenguage];
                break;

            case "IAPStartC":
                purchaseNameText = "Starter Package C";
                purchasePriceText = Localization.dictionary["PriceStarterPackC"][User.UserLenguage];
                break;

            case "IAPDiamond100":
                // For example, the name becomes the localized "Diamond" word followed by " 100".
                purchaseNameText = Localization.dictionary["Diamond"][User.UserLenguage] + " 100";
                purchasePriceText = Localization.dictionary["PriceDiamond100"][User.UserLenguage];
                break;

            case "IAPDiamond600":
                purchaseNameText = Localization.dictionary["Diamond"][User.UserLenguage] + " 600";
                purchasePriceText = Localization.dictionary["PriceDiamond600"][User.UserLenguage];
                break;

            case "IAPDiamond1400":
                purchaseNameText = Localization.dictionary["Diamond"][User.UserLenguage] + " 1400";
                purchasePriceText = Localization.dictionary["PriceDiamond1400"][User.UserLenguage];
                break;

            case "IAPDiamond8500":
                purchaseNameText = Localization.dictionary["Diamond"][User.UserLenguage] + " 8500";
                purchasePriceText = Localization.dictionary["PriceDiamond8500"][User.UserLenguage];
                break;

            case "IAPDiamond20000":
                purchaseNameText = Localization.dictionary["Diamond"][User.UserLenguage] + " 20000";
                purchasePriceText = Localization.dictionary["PriceDiamond20000"][User.UserLenguage];
                break;
        }


        GameObject go = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
        PopupCommonNotice2 PopupMessage = go.GetComponent<PopupCommonNotice2>();

     


        PopupMessage.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        // The name and price are passed as the first and second format arguments of the localized
        // "PurchaseItemToMoney" template.
        PopupMessage.LabelDescript.text = string.Format(Localization.dictionary["PurchaseItemToMoney"][User.UserLenguage],purchaseNameText, purchasePriceText);
        // Pressing Yes calls PurchaseAgree, which starts the purchase for whatever key is stored
        // at that moment.
        PopupMessage.YesFunc = PurchaseAgree;
        go.transform.parent = GameObject.Find("Shop").transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, -300);
    }

    /// <summary>
    /// Holds the gold, soul stone and diamond labels that ProcessPurchase refreshes, and receives
    /// the newly granted monsters.
    /// </summary>
    public yWaveSettingMenu WaveMenu;
    public AWSDynamoDB Awsddb;

    public GameObject SoldOutImgObjStarterA;
    public GameObject SoldOutImgObjStarterB;
    public GameObject SoldOutImgObjStarterC;


    public UserInfo User;

    /// <summary>
    /// Scratch reference, reassigned by each "RewardBox" lookup in ProcessPurchase.
    /// </summary>
    private GameObject RewardBoxTemp;
    string purchaseAgreeName = string.Empty;
    /// <summary>
    /// Maps the stored key to the matching Buy method. An empty or unknown key matches no case and
    /// does nothing.
    /// </summary>
    public void PurchaseAgree()
    {
        

        switch (purchaseAgreeName)
        {
            case "IAPStartA":
                BuyStarterPackageA();
                break;

            case "IAPStartB":
                BuyStarterPackageB();
                break;

            case "IAPStartC":
                BuyStarterPackageC();
                break;

            case "IAPDiamond100":
                BuyGameDiamond100();
                break;

            case "IAPDiamond600":
                BuyGameDiamond600();
                break;

            case "IAPDiamond1400":
                BuyGameDiamond1400();
                break;

            case "IAPDiamond8500":
                BuyGameDiamond8500();
                break;

            case "IAPDiamond20000":
                BuyGameDiamond20000();
                break;
        }


    }
}
