/*
 * Drives the in-battle options panel. Showing it also shows a linked object and syncs the music
 * and effects speaker icons with SOUND's mute flags, and its buttons toggle those flags, resume
 * the game or ask before leaving. Leaving a PVP battle counts a loss. If that loss moves the
 * player to another league, their ranking is removed from the old league before one is saved to
 * the new league, and the save request carries the call that returns to the main menu. Other
 * battle kinds go straight back to the main menu.
 */
using UnityEngine;

public class yBattleOption : MonoBehaviour
{
    public GameObject LinkedObject;

    public UISprite MusicIcon;
    public UISprite SoundIcon;

    /// <summary>
    /// If these are left empty in the Inspector, they are filled from DB.Instance when a PVP exit
    /// runs.
    /// </summary>
    public UserInfo User;
    public AWSDynamoDB Awsddb;

    public string PrevPvpLeague = "UserLeague";
    public string CurrPvpLeague = "UserLeague";

    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
        if (LinkedObject != null)
        {
            LinkedObject.SetActive(true);
        }

        SetMusicIcon();
        SetSoundIcon();
    }

    void SetMusicIcon()
	{
        if (SOUND.Instance.IsMusicMute())
        {
            MusicIcon.spriteName = "ui_speaker_off";
        }
        else
        {
            MusicIcon.spriteName = "ui_speaker_on";
        }
    }

    void SetSoundIcon()
    {
        if (SOUND.Instance.IsSoundMute())
        {
            SoundIcon.spriteName = "ui_speaker_off";
        }
        else
        {
            SoundIcon.spriteName = "ui_speaker_on";
        }
    }

    public void OnEscape()
    {
        if (LinkedObject != null)
        {
            LinkedObject.SetActive(false);
        }

        gameObject.SetActive(false);
        yGametime.Instance.OnResume();
    }

    public void OnMusicToggle()
    {
        SOUND.Instance.MusicToggle();
        SetMusicIcon();
    }

    public void OnEffectsoundToggle()
    {
        SOUND.Instance.SoundToggle();
        SetSoundIcon();
    }
	
	public void OnExit()
	{
		// GotoMainmenu and ExitCancle are passed as the two button callbacks. ExitCancle is empty,
		// so choosing it changes nothing here.
		yGameUtil.Instance.CreatePopup_towbutton(transform.parent, "Warnning!!!", "No rewards, if you leave this battle", GotoMainmenu, ExitCancle);
	}
	
	void ExitCancle()
	{
	}

	void GotoMainmenu()
	{
        if (DB.Instance.USER.UserBattleKind == BATTLEKIND.PVP)
        {  
            if (User == null)
            {
                User = DB.Instance.USER;
            }

            if (Awsddb == null)
            {
                Awsddb = DB.Instance.AWSDDB;
            }

            User.UserPvpInfoData.LoseCount++;
            
            PrevPvpLeague = Awsddb.GetUserLeague(User.UserPvpScore + 15);  // 패배 전 점수에 따른 리그 체크
            // Comparing this with the league for a score 15 points higher tells whether the loss
            // crossed a league boundary.
            CurrPvpLeague = Awsddb.GetUserLeague(User.UserPvpScore);

            if (PrevPvpLeague != CurrPvpLeague) // 사라진 리그의 랭킹을 지운다.
            {
                switch (PrevPvpLeague)
                {
                    case "Rookie":
                        // SavePvpRankingServer is passed as the first callback, so the save to the
                        // new league follows from this delete request rather than running here.
                        Awsddb.DdbDeleteUserPvpRookieRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
                        break;
                    case "Junior":
                        Awsddb.DdbDeleteUserPvpJuniorRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
                        break;
                    case "Senior":
                        Awsddb.DdbDeleteUserPvpSeniorRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
                        break;
                    case "Veteran":
                        Awsddb.DdbDeleteUserPvpVeteranRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
                        break;
                    case "Champion":
                        Awsddb.DdbDeleteUserPvpChampionRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
                        break;
                    case "Legend":
                        Awsddb.DdbDeleteUserPvpLegendRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
                        break;
                }

                User.IsPvpLeagueUp = true;  // 지워지고 저장하고
            }
            else
            {
                // The league is unchanged, so nothing needs deleting and the ranking is saved at
                // once.
                SavePvpRankingServer();
            }
        }
        else
        {
            DB.Instance.USER.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();

            // Sets the time scale back to 1 and resumes game time before the async load, so the
            // main menu does not inherit the battle's paused timing.
            UnityEngine.Time.timeScale = 1f;
            yGametime.Instance.OnResume();
            SOUND.Instance.StopBGM();
            Application.LoadLevelAsync("Mainmenu");
        }
    }

    public void SavePvpRankingServer()
    {
        // Saves to the current league's ranking and passes ChangeSceneToMainmenu as the callback.
        // A league name outside these six sends no request and leaves the scene as it is.
        switch (CurrPvpLeague)
        {
            case "Rookie":
                Awsddb.DdbSaveUserPvpRookieRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
                break;
            case "Junior":
                Awsddb.DdbSaveUserPvpJuniorRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
                break;
            case "Senior":
                Awsddb.DdbSaveUserPvpSeniorRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
                break;
            case "Veteran":
                Awsddb.DdbSaveUserPvpVeteranRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
                break;
            case "Champion":
                Awsddb.DdbSaveUserPvpChampionRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
                break;
            case "Legend":
                Awsddb.DdbSaveUserPvpLegendRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
                break;
        }
    }

    public void ChangeSceneToMainmenu()
    {
        // Marks the user's server state as GETINFOSUCCESS. It then repeats the non-PVP exit steps:
        // loading screen, resume, time scale 1, stop music and load Mainmenu.
        DB.Instance.USER.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);
        DB.Instance.USER.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();

        yGametime.Instance.OnResume();
        UnityEngine.Time.timeScale = 1f;
        SOUND.Instance.StopBGM();
        Application.LoadLevelAsync("Mainmenu");
    }
}
