/*
 * Steps the monster level in the selected slot of the wave deck being set up, up or down and kept
 * between 1 and 20. Each step updates this label and the slot's unit icon label. It then saves the
 * whole deck list as JSON in PlayerPrefs with a marker flag. The slot comes from
 * WaveMenu.InputMoveSocetNum and the wave from User.UserCurrentSettingWaveNum.
 */
using UnityEngine;

public class SelectTimer : MonoBehaviour
{

    public UILabel LabelSec;
    public UserInfo User;
    public AWSDynamoDB Awsddb;
    public yWaveSettingMenu WaveMenu;
    public GameObject WaveContentsToDragObj;
    public AudioClip BtnSNDCancleSelect;



    void Start()
    {
    }

    void Update()
    {

    }

    public void PlusDelayTime()
    {
        // User and Awsddb fall back to the DB singleton when they are unassigned.
        if (User == null)
        {
            User = DB.Instance.USER;
        }
        if (Awsddb == null)
        {
            Awsddb = DB.Instance.AWSDDB;
        }
        // The limit is checked on WaveMenu.InputHaveMonData, so a click at level 20 changes
        // nothing.
        if (WaveMenu.InputHaveMonData.MonsterLv >= 20)
            return;
        User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[WaveMenu.InputMoveSocetNum].Monster.MonsterLv += 1;
        string tempstr = User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[WaveMenu.InputMoveSocetNum].Monster.MonsterLv.ToString();
        LabelSec.text = tempstr;
        WaveMenu.UnitSocetList[WaveMenu.InputMoveSocetNum].GetComponent<UnitSocat>().UnitIcon.GetComponent<yUnitIcon>().MyLevelLabel.text = tempstr;              // 유닛의 레벨에 보여지는 숫자를 변경한다.
        // The full deck list is stored rather than one slot, and ChangeDeckExist set to OK marks
        // that ChangeDeck holds a stored deck.
        PlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON(User.UserWaveDeckList));
        PlayerPrefs.SetString("ChangeDeckExist", "OK");
    }

    public void MinusDelayTime()
    {
        if (User == null)
        {
            User = DB.Instance.USER;
        }
        if (Awsddb == null)
        {
            Awsddb = DB.Instance.AWSDDB;
        }
        // Lower limit: a level of 1 stays as it is.
        if (WaveMenu.InputHaveMonData.MonsterLv <= 1)
            return;
        User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[WaveMenu.InputMoveSocetNum].Monster.MonsterLv -= 1;
        string tempstr = User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[WaveMenu.InputMoveSocetNum].Monster.MonsterLv.ToString();
        LabelSec.text = tempstr;
        WaveMenu.UnitSocetList[WaveMenu.InputMoveSocetNum].GetComponent<UnitSocat>().UnitIcon.GetComponent<yUnitIcon>().MyLevelLabel.text = tempstr;              // 유닛의 레벨에 보여지는 숫자를 변경한다.
        PlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON(User.UserWaveDeckList));
        PlayerPrefs.SetString("ChangeDeckExist", "OK");
    }

    public void MoveTimer()
    {
        WaveMenu.OnInputSocet(true);
    }

    public void SelectTimerSet(MonsterData data, HaveMonster haveMon)
    {
        // Shows the owned monster's level, then moves the drag panel and its clip offset back to
        // the origin.
        LabelSec.text = haveMon.MonsterLv.ToString();

        WaveContentsToDragObj.transform.localPosition = new Vector3(0f, 0f, -20f);
        WaveContentsToDragObj.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
    }

    public void CancleTimer()
    {
        // Plays the cancel sound at full volume, then closes the icon submenu.
        SOUND.Instance.OneShotSound(BtnSNDCancleSelect, 1f);
        WaveMenu.IconSubMenu.OnUnable();
    }
}
