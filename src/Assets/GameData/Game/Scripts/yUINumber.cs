/*
 * Builds a row of digit sprites for a number under this object. OnCreateNumber splits the number
 * into decimal digits, most significant first. CreateNumberImage then makes one child UISprite per
 * digit from the atlas. The digits are centred on the parent and tilted 45 degrees on X.
 */
using UnityEngine;

public class yUINumber : MonoBehaviour {

	public UIAtlas MyAtlas;
	public GameObject[] MyNumlist;
	string Basename ="Number_";
	Color MyColor = Color.white;
	void Start ()
	{
	
	}

	void Update ()
	{

	}

	/// <summary>
	/// Returns 10 to the power iCount; 0 gives 1.
	/// </summary>
	int Deximal_Square(int iCount)
	{
		int rt = 1;
		for(int i = 0; i< iCount ;i++)
		{
			rt *= 10;
		}

		return rt;
	}


	public void OnCreateNumber(int iNum, Color color)
	{
		MyColor = color;
		OnCreateNumber(iNum);
	}
	public void OnCreateNumber (int iNum)
	{
		// Counts digits: for 345, the loop passes 10 and 100, so FloodCount is 3.
		int FloodCount = 1;
		for(int time = 10;time <= iNum;time*=10)
		{
				FloodCount++;
		}
		int[] NumList =new int[FloodCount] ;
		
		for(int flood = FloodCount;flood>0; flood --)
		{
			if(flood > 1)
			{
				// For 345: 345/100 = 3 leaves 45, 45/10 = 4 leaves 5, and the last digit is 5,
				// giving {3, 4, 5}.
				NumList[FloodCount - flood] = iNum / Deximal_Square(flood-1);
				iNum%=Deximal_Square(flood-1);
			}
			else
			{
				NumList[FloodCount - flood ] = iNum;
			}
		}
		CreateNumberImage(NumList);
	}

	void CreateNumberImage(int[] NumList)
	{
		// Creates a new set of children on every call.
		MyNumlist = new GameObject[NumList.Length];

		for(int i= 0;i<NumList.Length;i++)
		{
			MyNumlist[i] = new GameObject();
			MyNumlist[i].layer = this.gameObject.layer;
			MyNumlist[i].name = NumList[i].ToString();
			MyNumlist[i].transform.parent = this.transform;

			UISprite MyImage = MyNumlist[i].AddComponent<UISprite>();
			MyImage.color = MyColor;
			MyImage.atlas = MyAtlas;
			MyImage.spriteName = this.Basename + NumList[i];
			MyImage.MakePixelPerfect();
		
			int StatPoint = 14;

			// Digits sit 14 units apart, using integer math. For 3 digits, -(-7+21) = -14, so x is
			// -14, 0, 14; for 2 digits, x is -7, 7.
			MyNumlist[i].transform.localPosition = new Vector3(-(-StatPoint/2+StatPoint * NumList.Length/2)+i*StatPoint, 0, 0);


			Quaternion qt = MyNumlist[i].transform.localRotation;
			qt.eulerAngles = new Vector3(45,0,0);
			MyNumlist[i].transform.localRotation = qt;

		}
	
	}
}
