/*
 * Shows either the normal-mode or the challenge-mode set of objects when the scene awakes, and
 * hides the other set.
 */
using UnityEngine;

public class yButtonActiveByPlaymode : MonoBehaviour
{
    public GameObject[] NormalMode;
    public GameObject[] ChallengeMode;

	void Start()
	{
	}

	void Awake()
	{
        // 로그인 하지 않았을 때는 던전 데이터의 모드를 따른다.
        if (!DB.Instance.IsLoginUser)
        {
            // A user who is not logged in gets the mode from the scene's yDungeonData. BATTLE
            // shows the normal set, and any other mode shows the challenge set.
            if (FindObjectOfType<yDungeonData>().BattleMode == BATTLEMODE.BATTLE)
            {
                for (int i = 0; i < NormalMode.Length; i++)
                {
                    NormalMode[i].SetActive(true);
                }

                for (int i = 0; i < ChallengeMode.Length; i++)
                {
                    ChallengeMode[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < NormalMode.Length; i++)
                {
                    NormalMode[i].SetActive(false);
                }

                for (int i = 0; i < ChallengeMode.Length; i++)
                {
                    ChallengeMode[i].SetActive(true);
                }
            }

            // Returning here stops the stored play mode below from overriding the dungeon's mode.
            return;
        }

		// A logged-in user follows MyPlayMode. If it is neither BATTLE nor CHALLENGE, both sets
		// keep their scene state.
		if (DB.Instance.MyPlayMode == PLAYMODE.BATTLE)
        {
            for (int i = 0; i < NormalMode.Length; i++)
            {
                NormalMode[i].SetActive(true);
            }

            for (int i = 0; i < ChallengeMode.Length; i++)
            {
                ChallengeMode[i].SetActive(false);
            }
        }

        if (DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE)
        {
            for (int i = 0; i < NormalMode.Length; i++)
            {
                NormalMode[i].SetActive(false);
            }

            for (int i = 0; i < ChallengeMode.Length; i++)
            {
                ChallengeMode[i].SetActive(true);
            }
        }
	}

	void Update()
	{
	}
}
