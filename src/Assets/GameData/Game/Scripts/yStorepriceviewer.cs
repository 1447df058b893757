/*
 * Fills the price box for buy or sell mode: the title and button text change with the mode.
 */
using UnityEngine;

public class yStorepriceviewer : MonoBehaviour
{
	public UILabel MyTitle;
	public UILabel MyPrice;
	public UILabel MyActionButtonLabel;
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void SetPrice(PRICETYPE pt, int price)
	{
		if(pt == PRICETYPE.BUY)
		{
			MyTitle.text= "구입가";
			MyActionButtonLabel.text= "구입";
		}
		else if(pt == PRICETYPE.SELL)
		{
			MyTitle.text= "판매가";
			MyActionButtonLabel.text= "판매";
			
			// A sell price shows half the item price, using integer division, so 15 shows 7.
			price /= 2;
			
		}


		MyPrice.text = price.ToString();
	}
}
