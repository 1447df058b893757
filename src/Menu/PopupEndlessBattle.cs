// The endless (infinity) battle popup of the main menu: it shows the user's endless records and starts an endless run with deck 1.
using UnityEngine;

public class PopupEndlessBattle : MonoBehaviour {
    public UserInfo User;

    public UILabel LabelCurrentWave;    // the floor the next run starts on ("Wave n" in battle)
    public UILabel LabelMaxWave;        // the furthest wave reached
    public UILabel LabelMaxPoint;       // the best score
    public GameObject PopupNoStartObj;  // the notice that a run cannot start: deck 1 holds no unit

    public void SetUserEndlessRankingInfo()
    {
        User = DB.Instance.USER;

        LabelCurrentWave.text = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode).ToString();
        LabelMaxWave.text = User.UserEndlessInfoData.MaxWave.ToString();
        LabelMaxPoint.text = User.UserEndlessInfoData.MaxPoint.ToString();
    }

    // start button
    public void GoEndlessBattleScene()
    {
        if (User.ServerState == UserInfo.SERVERSTATE.SERVERTIME)
            return;
        if (DB.Instance.GetTestUserDeck().Length == 0)
        {
            PopupNoStartObj.SetActive(true);
            return;
        }

        User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();

        User.UserBattleKind = BATTLEKIND.INFINITYBATTLE;
        DB.Instance.MyPlayMode = PLAYMODE.CHALLENGE;
        SOUND.Instance.StopBGM();
        Application.LoadLevelAsync("Battle");
    }
}
