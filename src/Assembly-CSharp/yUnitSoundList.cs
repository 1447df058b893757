/*
 * Holds a unit's sound clips and plays the Appear clip once at start, if one is set.
 */
using UnityEngine;

public class yUnitSoundList : MonoBehaviour
{
	public AudioClip Appear;
    public AudioClip Hit;
    public AudioClip Damage;
    public AudioClip Skill;
    public AudioClip Dead;

    public AudioClip Fire;

	void Start()
	{
        if (Appear != null)
        {
            SOUND.Instance.OneShotSound(Appear, 1.0f);
        }
    }

	void Update()
	{
	}
}
