/*
 * Holds the gold, diamond and soul stone labels; Start and Update do nothing.
 */
using UnityEngine;

public class PropertyContens : MonoBehaviour {
	
	public UILabel LabelGold;
	public UILabel LabelDiamond;
	public UILabel LabelSoulStone;
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
