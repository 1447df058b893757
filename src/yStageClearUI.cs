/*
 * Plays a fanfare on OnStartClear, then places one star per second under successive StarPoslist
 * slots with a sound each, until Count stars are shown.
 */
using UnityEngine;

public class yStageClearUI : MonoBehaviour {

	/// <summary>
	/// Starting at 0.5 makes the first star appear half a second after the first OnStartClear
	/// instead of a full second.
	/// </summary>
	float fMyTime = 0.5f;

	public GameObject rStar;

	public Transform[] StarPoslist;

	int StarCount = 3;
	int CurStar;
	bool bStart;

	public AudioClip Pangpare;
	public AudioClip StarSound;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

		if(bStart == true)
		{
			fMyTime += Time.deltaTime;
			if(fMyTime >= 1.0f)
			{
				fMyTime = 0.0f;

				var star = Instantiate(rStar);
				star.transform.parent = StarPoslist[CurStar++];
				star.transform.localPosition = new Vector3(0, 0, 0);
				star.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

				SOUND.Instance.OneShotSound(StarSound, 1.0f);

				if(CurStar == StarCount)
				{
					bStart = false;
				}
			}
		}
	}

	public void OnStartClear(int Count)
	{
		StarCount = Count;

		SOUND.Instance.OneShotSound(Pangpare, 1.0f);

		bStart = true;
	}
}
