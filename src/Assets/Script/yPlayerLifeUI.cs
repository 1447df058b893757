/*
 * Shows the player's lives as a row of heart instances. SetLife adds hearts. BreakeHeart removes
 * the last heart and hands it to yPlayHeart, which animates and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;
public class yPlayerLifeUI : MonoBehaviour {

	public GameObject ResourceHeart;
	public List<GameObject> HeartList = new List<GameObject>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetLife(int count)
	{
		for(int i=0;i<count;i++)
		{
			GameObject heart = GameObject.Instantiate(ResourceHeart) as GameObject;
			heart.transform.parent = this.transform;
			// Positions count from 0 in each call, 32 units apart, so 3 lives sit at x 0, 32 and
			// 64.
			heart.transform.localPosition = new Vector3(i*(32),0,0);
			heart.transform.localScale = Vector3.one;
			HeartList.Add(heart);
		}
	}

	public void BreakeHeart()
	{
		if(HeartList.Count > 0)
		{
			HeartList[HeartList.Count-1].GetComponent<yPlayHeart>().OnBreak();
			HeartList.Remove(HeartList[HeartList.Count-1]);
		}
	}
}
