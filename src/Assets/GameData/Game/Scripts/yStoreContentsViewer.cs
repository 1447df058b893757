/*
 * Shows the detail panel for one store entry and carries out its buy or sell action. SetItemdata
 * must run first. It stores the price type, item and key, and fills in the icon, text and price.
 * OnAction later reads those stored values, calls the player inventory, and then updates the
 * store's lists.
 */
using UnityEngine;

public class yStoreContentsViewer : MonoBehaviour
{
	public UISprite MyIcon;
	public UILabel MyLabel;
	public yStorepriceviewer MyPrice;
	ItemData Currentdata;
	PRICETYPE CurrentType ;
	/// <summary>
	/// Found in Awake, so a yPlayerInventory must exist in the scene before OnAction runs.
	/// </summary>
	yPlayerInventory PlayerInventory;
	public yStore MyStore;

	int Keynum;
	
	void Start ()
	{


	}
	
	void Awake()
	{
		PlayerInventory = FindObjectOfType<yPlayerInventory>();

	}

	void Update()
	{
	
	}
	public void SetItemdata(PRICETYPE pt, ItemData data, int key)
	{
		Keynum = key;
		CurrentType = pt;
		Currentdata = data;
		MyIcon.spriteName = data.Icon;
		MyLabel.text = data.Name +"\n\n"+data.Explanation;
		MyPrice.SetPrice(pt, data.Price);


	}

	public void OnAction()
	{
		if(CurrentType == PRICETYPE.BUY)
		{
			INVENTORY_MESSAGE imsg= PlayerInventory.OnBuyItem(Currentdata);

			// Only BUYSUEECSS adds the item to the store's inventory list; the error codes just
			// log.
			switch(imsg)
			{
			case INVENTORY_MESSAGE.BUYSUEECSS:
				MyStore.AddIventoryItem(Currentdata);
				break;
			case INVENTORY_MESSAGE.ERR_NOT_ENOUGH_BOOTY:
				Debug.Log("Not enough booty");
				break;

			case INVENTORY_MESSAGE.ERR_UNIQUE:
				Debug.Log("You alreay have a unique of same type");
				break;

			case INVENTORY_MESSAGE.ERR_ARTIFACT:
				Debug.Log("You alreay have a artifact");
				break;
			}

		}
		else if(CurrentType == PRICETYPE.SELL)
		{
			// Selling updates the player inventory first, then hands the entry's key and data back
			// to the store.
			PlayerInventory.OnSellItem(Currentdata);
			MyStore.SellInventoryItem(Keynum, Currentdata);
		}
	}
}
