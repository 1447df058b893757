/*
 * Tracks the units inside this object's trigger collider in two lists. Objects on Targetlayer go
 * to Targetlist, and objects on this object's own layer go to Friendlist. The trigger enter, stay
 * and exit callbacks keep the lists current and broadcast OnTargetAdd, OnTargetRemove, OnFriendAdd
 * and OnFriendRemove to this object. They also call the TargetEnter and TargetOut delegates. The
 * query methods read these lists, skip null or dead entries, and pick targets by distance from
 * this transform. Start must run before GetNearFriendList, which uses the cached PlayMain and
 * yUnitCtrl.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class yRangeSystem : MonoBehaviour
{
	/// <summary>
	/// The only one target enter call back.
	/// </summary>
	public MyDelegateOneObj TargetEnter;
	/// <summary>
	/// The only one target out call back.
	/// </summary>
	public MyDelegateOneObj TargetOut;

	/// <summary>
	/// Layer index that marks an entering collider as a target.
	/// </summary>
	public int Targetlayer = 12;
	public List<GameObject> Targetlist = new List<GameObject>();
	public List<GameObject> Friendlist = new List<GameObject>();

	private yUnitCtrl Manager;
	private yPlayMain PlayMain;
	/// <summary>
	/// Shared time counter for every collider staying in the trigger, not one per collider.
	/// </summary>
	private float Checktime = 0;

	// Use this for initialization
	void Start ()
	{
		Manager = GetComponent<yUnitCtrl>();
		PlayMain = FindObjectOfType<yPlayMain>();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void CheckDeadTarget()
	{
		int i = 0;
		// Removes null and dead entries, moving the index forward only when an entry is kept.
		while(i < Targetlist.Count)
		{
			if(Targetlist[i] == null)
			{
				Targetlist.Remove(Targetlist[i]);
			}
			else if(!yGameUtil.Instance.IsTargetLive(Targetlist[i]))
			{
				Targetlist.Remove(Targetlist[i]);
			}
			else
			{
				i++;
			}
		}
	}

	public GameObject GetTarget()
	{
		if(Targetlist.Count == 0)
			return null;
				
		return GetNearEnemy();
	}

	/// <summary>
	/// Reads the whole side's friend list from PlayMain rather than Friendlist, so the units do not
	/// need to be inside the trigger.
	/// </summary>
	public GameObject[] GetNearFriendList(float dist = 9990.0f)
	{
		List<GameObject> list = new List<GameObject>();
		GameObject[] friends = PlayMain.GetFriendList (Manager.MyOwner);

		for(int i = 0;i<friends.Length;i++)
		{
			if(!yGameUtil.Instance.IsTargetLive(friends[i]))
				continue;

			if(Vector3.Distance(transform.position,friends[i].transform.position) <= dist)
			{
				list.Add(friends[i]);
			}
		}

		return list.ToArray();
	}

	/// <summary>
	/// Returns the living targets ordered from nearest to farthest. Each pass picks the smallest
	/// remaining distance and removes it from the dictionary. For distances 5, 2 and 8, the order
	/// is 2, 5, 8. Distances of 9999 or more are never picked.
	/// </summary>
	public GameObject[] GetNearTargetList()
	{
		List<GameObject> list = new List<GameObject>();
		Dictionary<GameObject, float> dc = new Dictionary<GameObject, float>();
		int index = 0;
		for(int i = 0;i<Targetlist.Count;i++)
		{
			if(Targetlist[i] == null)
				continue;

			if(!yGameUtil.Instance.IsTargetLive(Targetlist[i]))
				continue;
			
			dc.Add(Targetlist[i], Vector3.Distance(Targetlist[i].transform.position, transform.position));
			index ++;
		}

		for(int i = 0; i < index; i++)
		{
			GameObject key = null;
			float value = 9999;
			foreach(KeyValuePair<GameObject, float> data in dc)
			{
				if(value > data.Value)
				{
					key = data.Key;
					value = data.Value;
				}
			}
			
			if(key != null)
			{
				list.Add(key);
				dc.Remove(key);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Returns the living targets within fDist, in list order and not sorted.
	/// </summary>
	public GameObject[] GetWideTarget(float fDist)
	{
		List<GameObject> list = new List<GameObject>();

		for(int i =0;i<Targetlist.Count;i++)
		{
			if(Targetlist[i] == null)
				continue;

			if(!yGameUtil.Instance.IsTargetLive(Targetlist[i]))
				continue;
			
			if(Vector3.Distance (Targetlist[i].transform.position,transform.position) <= fDist)
			{
				list.Add(Targetlist[i]);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Returns the nearest living target. Returns null when none is alive. A candidate must be
	/// closer than 9999 to replace the starting index 0.
	/// </summary>
	GameObject GetNearEnemy()
	{
		Dictionary<int, float> Dc = new Dictionary<int, float>();

		for(int i = 0;i<Targetlist.Count; i++)
		{
			if(Targetlist[i] == null)
				continue;

			if(!yGameUtil.Instance.IsTargetLive(Targetlist[i]))
				continue;

			Dc.Add(i,Vector3.Distance(Targetlist[i].transform.position, transform.position));
		}
		if(Dc.Count == 0)
		{
			UnityEngine.Debug.Log("Target is none");
			return null;
		}

		int chk = 0;
		float Min = 9999.0f;
		foreach(KeyValuePair<int, float> data in Dc)
		{
			if(Min > data.Value)
			{
				chk = data.Key; //index
				Min = data.Value; //length
			}
		}
		return Targetlist[chk];
	}

	public GameObject GetNearArmy()
	{
		Dictionary<int, float> Dc = new Dictionary<int, float>();
		
		for(int i = 0;i<Friendlist.Count; i++)
		{
			if(Friendlist[i] == null)
				continue;

			if(!yGameUtil.Instance.IsTargetLive(Friendlist[i]))
				continue;

			Dc.Add(i,Vector3.Distance(Friendlist[i].transform.position, transform.position));
		}
		if(Dc.Count == 0)
		{
			UnityEngine.Debug.Log("Target is none");
			return null;
		}
		
		int chk = 0;
		float Min = 9999.0f;
		foreach(KeyValuePair<int, float> data in Dc)
		{
			if(Min > data.Value)
			{
				chk = data.Key; //index
				Min = data.Value; //length
			}
		}
		return Friendlist[chk];
	}

	bool OnTargetLayerCheck(int iLayer)
	{
		if(iLayer == Targetlayer)
			return true;
		else
			return false;
	}

	bool OnFriendlyLayerCheck(int iLayer)
	{
		if(iLayer == gameObject.layer)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Checks both lists, so an object already in Friendlist is not added as a target, and the
	/// reverse. It also prunes null and dead entries from Targetlist, but only null entries from
	/// Friendlist.
	/// </summary>
	bool IsExist(GameObject obj)
	{
		int idx = 0;
		while(idx < Targetlist.Count)
		{
			if(Targetlist[idx] == null)
			{
				Targetlist.Remove(Targetlist[idx]);
			}
			else if(!yGameUtil.Instance.IsTargetLive(Targetlist[idx]))
			{
				Targetlist.Remove(Targetlist[idx]);
			}
			else
			{
				if(obj.transform == Targetlist[idx].transform)
					return true;

				idx++;
			}
		}
		int idx2 = 0;
		while(idx2 < Friendlist.Count)
		{
			if(Friendlist[idx2] == null)
			{
				Friendlist.Remove(Friendlist[idx2]);
			}			
			else
			{
				if(obj.transform == Friendlist[idx2].transform)
					return true;
				
				idx2++;
			}
		}

		return false;
	}

	void OnTriggerEnter(Collider Other)
	{
		if(OnTargetLayerCheck(Other.gameObject.layer) == true)
		{
			if(IsExist(Other.gameObject) == true)
				return;

			Targetlist.Add(Other.gameObject);
			if(TargetEnter != null)
			{
				TargetEnter.Invoke(Other.gameObject);
			}
			// BroadcastMessage reaches every component on this object and its children.
			BroadcastMessage("OnTargetAdd");
		}
		else if(OnFriendlyLayerCheck(Other.gameObject.layer) == true)
		{
			if(IsExist(Other.gameObject) == true)
				return;

			Friendlist.Add(Other.gameObject);
			BroadcastMessage("OnFriendAdd");
		}
	}

	void OnTriggerStay(Collider Other)
	{
		// Limits rechecking to about once per second of game time. This catches units that entered
		// while the enter callback skipped them.
		Checktime += yGametime.Instance.GameTimeDelta;
		if(Checktime < 1.0f)
			return;
		
		Checktime = 0.0f;
		if(OnTargetLayerCheck(Other.gameObject.layer) == true)
		{
			if(IsExist(Other.gameObject) == true)
				return;
			
			// Unlike OnTriggerEnter, this path does not call TargetEnter.
			Targetlist.Add(Other.gameObject);
			BroadcastMessage("OnTargetAdd");
		}
		else if(OnFriendlyLayerCheck(Other.gameObject.layer) == true)
		{
			if(IsExist(Other.gameObject) == true)
				return;

			Friendlist.Add(Other.gameObject);
			BroadcastMessage("OnFriendAdd");
		}
	}

	void OnTriggerExit(Collider Other)
	{
		if(Other == null)
			return;

		if(OnTargetLayerCheck(Other.gameObject.layer) == true)
		{
			// Returns early when the leaving object is in neither list, so nothing is broadcast.
			if(IsExist(Other.gameObject) == false)
				return;

			int idx = 0;
			while(idx < Targetlist.Count)
			{
				if(Targetlist[idx] == null)
				{
					Targetlist.Remove(Targetlist[idx]);
				}
				else if(Other.gameObject != null && Other.transform == Targetlist[idx].transform)
				{
					if(TargetOut != null)
						TargetOut.Invoke(Targetlist[idx]);

					BroadcastMessage("OnTargetRemove",Targetlist[idx]);
					Targetlist.Remove(Targetlist[idx]);
				}
				else
				{
					idx++;
				}
			}
		}
		else if(OnFriendlyLayerCheck(Other.gameObject.layer) == true)
		{
			if(IsExist(Other.gameObject) == false)
				return;

			int idx2 = 0;
			while(idx2 < Friendlist.Count)
			{
				if(Friendlist[idx2] == null)
				{
					Friendlist.Remove(Friendlist[idx2]);
				} 			
				else if(Other.gameObject == null || Other.transform == Friendlist[idx2].transform)
				{
					BroadcastMessage("OnFriendRemove",Friendlist[idx2]);
					Friendlist.Remove(Friendlist[idx2]);
				}
				else
				{
					idx2++;
				}
			}
		}
	}

	public GameObject[] GetAllTarget()
	{
		return Targetlist.ToArray ();
	}
}
