/*
 * Data-only component holding one tutorial step's settings: message content, target, offsets,
 * timings, focus box, and save and pause flags. It has no behaviour of its own.
 */
using UnityEngine;

public class yTutorial : MonoBehaviour {
	public bool StaticPositon;
	public Vector3 StaticOffset;
	public Vector3 TargetOffset;
	public float MessageHeight = 200;
	
	public string Content = string.Empty;
	public string TargetName = string.Empty;
	public GameObject Target;
	public float DelayTimes;
	public float ShowTimes = 0.5f;


	public bool FocusBox;
	public Vector3 PositionFB;
	public Vector3 SizeFB;
	public bool Save;
	public bool BattleSave;
	public bool BattlePause;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
