/*
 * One clickable row in a store list. Init stores the item, its index and its price type, and shows
 * the name. A click hands the price type and index back to the owning yStore, which can toggle the
 * focus sprite through OnForcus.
 */
using UnityEngine;

public class yStoreitem : MonoBehaviour 
{
	ItemData MyData;
	public UISprite MyIcon;
	public UISprite MyForcus;
	public UILabel MyLabel;
	public yStore MyManager;
	public PRICETYPE MyPricetype;
	int MyNumber;

	public ItemData itemdata { get{ return MyData; } }
	public int Number { get {return MyNumber;} }



	void Start ()
	{

	
	}
	public void Init (yStore script, int num, ItemData data, PRICETYPE pt)
	{
		MyPricetype = pt;
		MyData = data;
		MyIcon.spriteName = MyData.Icon;
		string name= MyData.Name;
		MyLabel.text = name;
		// Also renames the GameObject to the item name.
		this.name = name;
		MyManager = script;
		MyNumber = num;

	}



	void Update ()
	{
	
	}

	void OnClick()
	{
		MyManager.SelectedItem(MyPricetype, MyNumber);
	}

	public void OnForcus(bool bForcus)
	{
		MyForcus.gameObject.SetActive(bForcus);
	}
}
