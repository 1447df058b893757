/*
 * Runs a store window. OpenStore fills a goods grid and an inventory grid with item icons, pauses
 * game time and fades the panel in. CloseStore applies hero abilities, starts the fade out, calls
 * the close callback and resumes time; entries are destroyed once that fade ends. Each icon gets a
 * key from one counter, and SelectedItem uses that key to focus one icon across both grids and
 * show it in the viewer.
 */
using UnityEngine;
using System.Collections.Generic;

public class yStore : MonoBehaviour {

	UIPanel MyPanel;

	public UIGrid MyGoodsGrid;
	public UIGrid MyInventoryGrid;
	public yStoreContentsViewer MyViewer;

	public GameObject ItemIconBase;

	List<yStoreitem> MyGoodslist = new List<yStoreitem>();
	List<yStoreitem> MyInventoryItemlist = new List<yStoreitem>();

	enum StoreState
	{
		Opening,
		Opened,
		Closing,
		Closed
	};

	StoreState MyState = StoreState.Closed;

	MyDelegate CloseCallback;

	yPlayerInventory playerinventory;

	/// <summary>
	/// This one counter feeds both grids and is reset on each open. Inventory icons are created
	/// first, so with 3 inventory items the goods get keys 3 onward.
	/// </summary>
	int StoreitemKeyNumber = 0;

	/// <summary>
	/// Finds the player inventory on first use and caches it.
	/// </summary>
	List<ItemData> inventoryitemlist
	{
		get {
			if(playerinventory == null)
			{
				playerinventory = FindObjectOfType<yPlayerInventory>();
			}
			return playerinventory.GetItemList();
		}
	}

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		MyPanel = GetComponent<UIPanel>();
		// The panel starts hidden and transparent until OpenStore.
		MyPanel.gameObject.SetActive(false);
		MyPanel.alpha = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		if(MyState == StoreState.Opening)
		{
			// Alpha changes by 3 per second, so each fade takes about a third of a second.
			MyPanel.alpha += Time.deltaTime * 3;
			if(MyPanel.alpha >= 1.0f)
			{
				MyState = StoreState.Opened;
			}
		}

		if(MyState == StoreState.Closing)
		{
			MyPanel.alpha -= Time.deltaTime * 3;
			if(MyPanel.alpha <= 0.0f)
			{
				MyState = StoreState.Closed;
				// Entries are cleared only after the fade, so they stay visible while fading out.
				ClearGoods();
				ClearInventoryItems();
				MyPanel.gameObject.SetActive(false);
			}
		}
	}
	
	public void OpenStore(List<ItemData> list, MyDelegate callback)
	{
		// a close still fading has not cleared its entries yet (at once, so the grids lay out only the new ones)
		ClearGoods();
		ClearInventoryItems();
		StoreitemKeyNumber = 0;
		MyState = StoreState.Opening;
		MyPanel.gameObject.SetActive(true);
		CloseCallback = callback;
		CreateInventoryItems(inventoryitemlist);
		CreateGoods(list);

		yGametime.Instance.OnPause();
	}

	void CreateGoods(List<ItemData> list)
	{
		for(int i = 0; i < list.Count; ++i)
		{
			var store = Instantiate(ItemIconBase) as GameObject;
			store.transform.parent = MyGoodsGrid.transform;
			store.transform.localPosition = Vector3.zero;
			store.transform.localScale = Vector3.one;
			var item = store.GetComponent<yStoreitem>();
			item.Init(this, StoreitemKeyNumber++, list[i], PRICETYPE.BUY);
			MyGoodslist.Add(item);
		}
		MyGoodsGrid.Reposition();

		// The first good is focused, which needs at least one good in the list.
		SelectedItem(PRICETYPE.BUY, MyGoodslist[0].Number);
	}
	void CreateInventoryItems(List<ItemData> list)
	{
		for(int i = 0; i < list.Count; ++i)
		{
			var store = Instantiate(ItemIconBase) as GameObject;
			store.transform.parent = MyInventoryGrid.transform;
			store.transform.localPosition = Vector3.zero;
			store.transform.localScale = Vector3.one;
			var item = store.GetComponent<yStoreitem>();
			item.Init(this, StoreitemKeyNumber++, list[i], PRICETYPE.SEL);
			MyInventoryItemlist.Add(item);
		}
		MyInventoryGrid.Reposition();
	}

	public void AddIventoryItem(ItemData data)
	{
		var store = Instantiate(ItemIconBase) as GameObject;
		store.transform.parent = MyInventoryGrid.transform;
		store.transform.localPosition = Vector3.zero;
		store.transform.localScale = Vector3.one;
		var item = store.GetComponent<yStoreitem>();
		item.Init(this, StoreitemKeyNumber++, data, PRICETYPE.SEL);
		MyInventoryItemlist.Add(item);
		MyInventoryGrid.Reposition();
	}

	public void SellInventoryItem(int key, ItemData data)
	{
		for(int i = 0; i < MyInventoryItemlist.Count; ++i)
		{
			if(key == MyInventoryItemlist[i].Number)
			{
				DestroyImmediate(MyInventoryItemlist[i].gameObject);
				// Stops at the first match because keys are unique.
				MyInventoryItemlist.Remove(MyInventoryItemlist[i]);

				break;
			}
		}

		MyInventoryGrid.Reposition();

		// After a sale, focus returns to the first good, which again needs at least one good.
		SelectedItem(PRICETYPE.BUY, MyGoodslist[0].Number);
	}

	public void CloseStore()
	{
		var inventory = FindObjectOfType<yPlayerInventory>();
		inventory.ApplyHeroBattleAbility();
		MyState = StoreState.Closing;
		CloseCallback();

		yGametime.Instance.OnResume();
	}

	void ClearGoods()
	{
		// There is no increment, because each removal shifts the next entry into index 0.
		for(int i = 0; i < MyGoodslist.Count;)
		{
			DestroyImmediate(MyGoodslist[i].gameObject);
			MyGoodslist.Remove(MyGoodslist[i]);
		}
	}

	void ClearInventoryItems()
	{
		for(int i = 0; i < MyInventoryItemlist.Count;)
		{
			DestroyImmediate(MyInventoryItemlist[i].gameObject);
			MyInventoryItemlist.Remove(MyInventoryItemlist[i]);
		}
	}

	/// <summary>
	/// Keys are unique across both lists, so at most one entry is focused and passed to the viewer,
	/// and every other entry is unfocused.
	/// </summary>
	public void SelectedItem(PRICETYPE pt, int num)
	{
		for(int i = 0; i < MyGoodslist.Count; ++i)
		{
			if(num == MyGoodslist[i].Number)
			{
				MyGoodslist[i].OnForcus(true);
				MyViewer.SetItemdata(pt, MyGoodslist[i].itemdata, num);
			}
			else
			{
				MyGoodslist[i].OnForcus(false);
			}
		}
		for(int i = 0; i < MyInventoryItemlist.Count; ++i)
		{
			if(num == MyInventoryItemlist[i].Number)
			{
				MyInventoryItemlist[i].OnForcus(true);
				MyViewer.SetItemdata(pt, MyInventoryItemlist[i].itemdata, num);
			}
			else
			{
				MyInventoryItemlist[i].OnForcus(false);
			}
		}
		


	}  
}
