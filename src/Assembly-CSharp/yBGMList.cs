/*
 * Starts background music for the current battle kind when the scene starts, and plays named
 * one-shot effect sounds on request. Both go through the shared SOUND singleton, which is
 * initialized before any music is chosen.
 */
using UnityEngine;

public class yBGMList : MonoBehaviour 
{
    public AudioClip[] Dungeon;
    public AudioClip[] EndlessBattle;
    public AudioClip[] PVP;

    public AudioClip[] PlayEffectSounds;

	void Start ()
	{
        SOUND.Instance.Init();
        StartBGM();
	}

    private void StartBGM()
    {
        if (DB.Instance.USER.UserBattleKind == BATTLEKIND.DUNGEON)
        {
            // An empty clip list leaves the music unchanged for this battle kind.
            if (Dungeon.Length == 0)
            {
                return;
            }

            // Random.Range with integer bounds excludes the maximum, so the random index always
            // stays inside the array.
            SOUND.Instance.PlayBGM(Dungeon[Random.Range(0, Dungeon.Length)], true);
        }

        if (DB.Instance.USER.UserBattleKind == BATTLEKIND.INFINITYBATTLE)
        {
            if (EndlessBattle.Length == 0)
            {
                return;
            }

            SOUND.Instance.PlayBGM(EndlessBattle[Random.Range(0, EndlessBattle.Length)], true);
        }

        if (DB.Instance.USER.UserBattleKind == BATTLEKIND.PVP)
        {
            if (PVP.Length == 0)
            {
                return;
            }

            SOUND.Instance.PlayBGM(PVP[Random.Range(0, PVP.Length)], true);
        }
    }

    public enum PLAYEFFECTSOUND
    {
        BATTLESTART,
        LOSE,
        WIN,
        UNITAPPEAR,
        UNITENTER,
    }

    public void PlaySound(PLAYEFFECTSOUND ps)
    {
        AudioClip dest = null;

        // Each effect reads a fixed slot of PlayEffectSounds, so the inspector array has to list
        // its clips in enum order, from BATTLESTART at 0 to UNITENTER at 4. A null slot plays
        // nothing.
        switch (ps)
        {
            case PLAYEFFECTSOUND.BATTLESTART:
                dest = PlayEffectSounds[0];
                break;

            case PLAYEFFECTSOUND.LOSE:
                dest = PlayEffectSounds[1];
                break;

            case PLAYEFFECTSOUND.WIN:
                dest = PlayEffectSounds[2];
                break;

            case PLAYEFFECTSOUND.UNITAPPEAR:
                dest = PlayEffectSounds[3];
                break;

            case PLAYEFFECTSOUND.UNITENTER:
                dest = PlayEffectSounds[4];
                break;

        }

        if (dest != null)
        {
           SOUND.Instance.OneShotSound(dest, 1.0f);
        }
    }
}
