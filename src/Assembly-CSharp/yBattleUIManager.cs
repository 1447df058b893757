/*
 * Shows battle result and fight-start banners. Start(UIRES) spawns the prefab for the given value
 * under Center and resets its transform. For a win, a loss or a clear, it also activates the
 * matching reward popup if one is assigned. The fight-start banner is kept in a field and
 * destroyed three seconds later.
 */
using UnityEngine;



public class yBattleUIManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the UIRES value, so this array has to follow the enum order from WIN through
    /// FIGHTSTART.
    /// </summary>
    public GameObject[] UIResources;
    public Transform Center;

    public GameObject PopupDungeonRewardObj;
    public GameObject PopupInfinityRewardObj;
    GameObject StartFightObj;

    public enum UIRES
    {
        WIN,
        LOSE,
        DRAW,
        CLEAR,
        FAIL,
        FIGHTSTART,
    }

	void Start()
	{
	}

    void Update()
    {
    }

    public void Start(UIRES ur)
    {
        GameObject inst = null;

        switch (ur)
        {
            case UIRES.WIN:
                inst = Instantiate(UIResources[(int)ur]) as GameObject;
                inst.transform.parent = Center;

                if (PopupDungeonRewardObj != null)
                {
                    PopupDungeonRewardObj.SetActive(true);
                }
                break;

            case UIRES.LOSE:
                inst = Instantiate(UIResources[(int)ur]) as GameObject;
                inst.transform.parent = Center;

                if (PopupDungeonRewardObj != null)
                {
                    PopupDungeonRewardObj.SetActive(true);
                }
                break;

            case UIRES.DRAW:
                inst = Instantiate(UIResources[(int)ur]) as GameObject;
                inst.transform.parent = Center;
                break;

            case UIRES.CLEAR:
                inst = Instantiate(UIResources[(int)ur]) as GameObject;
                inst.transform.parent = Center;

                if (PopupInfinityRewardObj != null)
                {
                    PopupInfinityRewardObj.SetActive(true);
                }
                break;

            case UIRES.FAIL:
                inst = Instantiate(UIResources[(int)ur]) as GameObject;
                inst.transform.parent = Center;
                break;

            case UIRES.FIGHTSTART:
                inst = Instantiate(UIResources[(int)ur]) as GameObject;
                inst.transform.parent = Center;
                StartFightObj = inst;

                // Invoke looks up DeleteStartFightObj by name and runs it after three seconds,
                // which removes the banner.
                Invoke("DeleteStartFightObj", 3f);
                break;
        }

        // The transform is reset after parenting, so the banner sits at Center's origin at unit
        // scale.
        if (inst != null)
        {
            inst.transform.localScale = Vector3.one;
            inst.transform.localPosition = Vector3.zero;
        }
    }

    public void DeleteStartFightObj()
    {
        Destroy(StartFightObj);
    }
}
