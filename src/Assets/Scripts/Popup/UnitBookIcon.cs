// A hero card of the hero book (prefab UI/UnitBookIcon): PopupHeroBook fills it; a tap opens the hero's details in BookHeroInfoObj.
using UnityEngine;

public class UnitBookIcon : MonoBehaviour
{
	public UISprite UnitImg;
	public UISprite SpriteCostBackImg;
	public UILabel UnitCost;
	public UILabel UnitName;

	public int UnitMonsterCode;//0: a blank card that fills the last row
	public GameObject BookHeroInfoObj;//the book's hero detail view (BookHeroInfo)

	//NGUI: a tap on the card
	void OnClick()
	{
		if(UnitMonsterCode == 0)
			return;

		BookHeroInfoObj.SetActive(true);
		BookHeroInfoObj.GetComponent<BookHeroInfo>().SetBookHeroInfo(UnitMonsterCode);
	}
}
