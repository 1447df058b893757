/*
 * Maps each BATTLEEFFECT value to an effect prefab and, for DETHMARK only, a sound, both taken by
 * fixed index from arrays filled in the Unity inspector.
 */
using UnityEngine;

public class yBattleEffectList : MonoBehaviour {
    public enum BATTLEEFFECT
    {
        HEAL = 0,
        DAMAGE,
        DETHMARK,
        FROZEN,
        POISON,
        STURN,
    };


    public AudioClip[] EffectSound;
    public GameObject[] EffectList;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Each enum value reads its own slot, HEAL from 0 through STURN from 5, so EffectList must
    /// hold at least six entries in enum order.
    /// </summary>
    public GameObject GetEffectResource(BATTLEEFFECT effect)
    {
        GameObject pObject = null;
        switch( effect )
        {
            case BATTLEEFFECT.HEAL:
                pObject = EffectList[0];
                break;
            case BATTLEEFFECT.DAMAGE:
                pObject = EffectList[1];
                break;
            case BATTLEEFFECT.DETHMARK:
                pObject = EffectList[2];
                break;
            case BATTLEEFFECT.FROZEN:
                pObject = EffectList[3];
                break;
            case BATTLEEFFECT.POISON:
                pObject = EffectList[4];
                break;
            case BATTLEEFFECT.STURN:
                pObject = EffectList[5];
                break;

        }


        return pObject;
    }

    /// <summary>
    /// Only DETHMARK has a clip, read from EffectSound slot 0; every other effect returns null.
    /// </summary>
    public AudioClip GetEffectSound(BATTLEEFFECT effect)
    {
        AudioClip pSound = null;
        switch( effect )
        {
            case BATTLEEFFECT.DETHMARK:
                pSound = EffectSound[0];
                break;
        }

        return pSound;
    }
}
