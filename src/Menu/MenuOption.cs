/*
 * Runs the options panel: OnEnable paints the music, sound and push-notice buttons from SOUND and
 * PlayerPrefs, and each toggle flips its setting and repaints only its own button. Start binds the
 * shared UserInfo and AWSDynamoDB objects from DB.Instance, which the language and reset handlers
 * use. Account reset is a chain of callbacks: confirmation popup, account creation, user save,
 * then the login scene. The language handler alternates between Korean and English and stores the
 * choice in PlayerPrefs.
 */
using UnityEngine;

public class MenuOption : MonoBehaviour {
    public UISprite MusicIcon;
    public UISprite MusicBg;
    public UISprite SoundIcon;
    public UISprite SoundBg;
    public UILabel LabelPushAlramOn;
    public UISprite PushAlramBg;
    public UILabel LabelGooglePlayOn;
    public UISprite GooglePlayGg;

    public UserInfo User;
    public AWSDynamoDB Awsddb;

    public UILabel LabelLanguage;

	void Start () {
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
        // Any language value other than KOREA takes the default case and shows English.
        switch (User.UserLenguage)
        {
            default:
                this.LabelLanguage.text = "English";
                break;
            case (int)USER_LENGUAGE.KOREA:
                this.LabelLanguage.text = "한글";
                break;
        }
	}
	

	void Update () {
	}

    /// <summary>
    /// Unity runs this before Start on first activation; the setters read only SOUND and
    /// PlayerPrefs, not User, so they do not need Start to have run. Reopening after
    /// CloseMenuOption repaints from current state.
    /// </summary>
    private void OnEnable()
    {
        SetMusicIcon();        
        SetSoundIcon();
        SetPushAlramIcon();
    }

    private void SetMusicIcon()
    {
        if (SOUND.Instance.IsMusicMute() == true)
        {
            this.MusicIcon.spriteName = "ui_speaker_off";
            this.MusicBg.spriteName = "UI_pop_btn02";
        }
        else
        {
            this.MusicIcon.spriteName = "ui_speaker_on";
            this.MusicBg.spriteName = "UI_pop_btn01";
        }
    }

    private void SetSoundIcon()
    {
        if (SOUND.Instance.IsSoundMute() == true)
        {
            this.SoundIcon.spriteName = "ui_speaker_off";
            this.SoundBg.spriteName = "UI_pop_btn02";
        }
        else
        {
            this.SoundIcon.spriteName = "ui_speaker_on";
            this.SoundBg.spriteName = "UI_pop_btn01";
        }
    }

    private void SetPushAlramIcon()
    {
        // A missing key defaults to 1, so push shows ON until turned off; any stored value other
        // than 1 shows OFF.
        int isOn = PlayerPrefs.GetInt("UserPushAlramOn", 1);

        if ( isOn == 1)
        {
            this.LabelPushAlramOn.text = "ON";
            this.PushAlramBg.spriteName = "UI_pop_btn01";
        }
        else
        {
            this.LabelPushAlramOn.text = "OFF";
            this.PushAlramBg.spriteName = "UI_pop_btn02";
        }
    }

    #region MakrToggle Click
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



    public void OnPushAlramToggle()
    {
        // Writes back 0 or 1 under the key SetPushAlramIcon reads; a value other than 1 counts as
        // off and becomes 1.
        int isOn = PlayerPrefs.GetInt("UserPushAlramOn", 1);

        if (isOn == 1)
        {
            PlayerPrefs.SetInt("UserPushAlramOn", 0);
            this.LabelPushAlramOn.text = "OFF";
            this.PushAlramBg.spriteName = "UI_pop_btn02";
        }
        else
        {
            PlayerPrefs.SetInt("UserPushAlramOn", 1);
            this.LabelPushAlramOn.text = "ON";
            this.PushAlramBg.spriteName = "UI_pop_btn01";
        }
    }

    public void OnGooglePlayLoginToggle()
    {

    }
    #endregion

    #region OnClick
    public void CloseMenuOption()
    {
        this.gameObject.SetActive(false);
    }

    public void ExitGameAtMenu()
    {
        Application.Quit();
    }

    public void ClickResetOption()
    {
        GameObject Popup = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
        PopupCommonNotice2 notice = Popup.GetComponent<PopupCommonNotice2>();
        // Texts are indexed by User.UserLenguage, so Start must have bound User and that value
        // must index each entry.
        notice.LabelName.text = Localization.dictionary["WARNING"][User.UserLenguage];
        notice.LabelDescript.text = Localization.dictionary["ResetAccount"][User.UserLenguage];     
      
        // ResetUserData runs only when the popup invokes YesFunc; the popup sits under this panel
        // at local z -300.
        notice.YesFunc += ResetUserData;
        Popup.transform.parent = this.gameObject.transform;
        Popup.transform.localScale = Vector3.one;
        Popup.transform.localPosition = new Vector3(0f, 0f, -300f);
    }

    public void ResetUserData()
    {
       
        User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();
        // EndResetData goes in as a delegate, so hiding the loading overlay and the rest of the
        // reset happen only if that delegate is invoked.
        Awsddb.TestCreateAccount(User.UserNickName, EndResetData, null);
    }

    public void EndResetData()
    {
        User.LoadContentsObj.GetComponent<LoadingContents>().OffLoading();
        // These flags and tutorial steps of 100 are set before DdbSaveUserInfo so the save carries
        // them; its first delegate, ResetChangeSceneLogin, loads the login scene.
        User.IsResetAccountUser = true;
        User.UserTutorialStepBattle = 100;
        User.UserTutorialStepMenu = 100;
        User.UserIsTutorail = false;
        Awsddb.DdbSaveUserInfo(ResetChangeSceneLogin, Awsddb.DDbDefaultFail, false);
    }

    public void ResetChangeSceneLogin()
    {
        Application.LoadLevelAsync("LoginScene");
    }

    public void SetLenguage()
    {
        
        // Non-KOREA values switch to KOREA and KOREA switches to ENGLISH, so taps alternate; User,
        // Localization.language, the "LenguageSet" preference and the label change together.
        switch (User.UserLenguage)
        {
            default:
                User.UserLenguage = (int)USER_LENGUAGE.KOREA;
                Localization.language = "한글";
                PlayerPrefs.SetInt("LenguageSet", (int)USER_LENGUAGE.KOREA);
                this.LabelLanguage.text = "한글";
                break;
            case (int)USER_LENGUAGE.KOREA:
                User.UserLenguage = (int)USER_LENGUAGE.ENGLISH;
                Localization.language = "English";
                PlayerPrefs.SetInt("LenguageSet", (int)USER_LENGUAGE.ENGLISH);
                this.LabelLanguage.text = "ENGLISH";
                break;
        }
    }

    public void GoCommunity()
    {
        Application.OpenURL("http://cafe.example/community");
    }

    #endregion
}
