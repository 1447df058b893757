/*
 * Sets this object's local Y once on Awake from the current play mode. Other modes keep the
 * existing Y.
 */
using UnityEngine;

public class yPlayModeUIPositionModify : MonoBehaviour
{

	public float NormalPos;
	public float ChallengePos;

	// Use this for initialization
	void Awake () {

		Vector3 pos = transform.localPosition;

		if( DB.Instance.MyPlayMode == PLAYMODE.NORMAL )
			pos.y = NormalPos;
		else if( DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE )
			pos.y = ChallengePos;

		this.transform.localPosition = pos;
	}
}
