using UnityEngine;

public class ySpell : MonoBehaviour
{
	public GameObject[] resourceEffects;
	public AudioClip[]	SoundList;

	public yUnitCtrl.UNITOWNER MyOwner;

	/// <summary>
	/// Base version does nothing; MyOwner stays unchanged unless overridden.
	/// </summary>
	public virtual void SetOwner(yUnitCtrl.UNITOWNER owner){}


	// Use this for initialization
	void Start ()
	{}

	// Update is called once per frame
	void Update ()
	{}
}
