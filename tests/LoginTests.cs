using System;
using System.Linq;
using PlayFab;
using UnityEngine;
using Xunit;

public class LoginTests
{
    static string Unique(string prefix)
    {
        // Six hex digits of a new GUID give each run ids and nicknames no earlier run has taken:
        // "Nick" plus six makes ten characters, still within the nickname limit.
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
    }

    static bool NicknamePopupOpen()
    {
        return GameObject.Find("PopupNickName") != null;
    }

    static string LastNotice()
    {
        PopupCommonNotice notice = UnityEngine.Object.FindObjectsOfType<PopupCommonNotice>().LastOrDefault();
        return notice == null ? null : notice.LabelDescript.text;
    }

    [Fact]
    public void FirstSignInCreatesTheAccountAndTheNextSignInLoadsIt()
    {
        string id = Unique("g-"), nick = Unique("Nick");
        Game.SignIn(id);
        Assert.True(Game.Until(NicknamePopupOpen));
        Game.Run("type LabelNickName " + nick, "call PopupNickname.CreateAccountBtnClick");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        Assert.True(DB.Instance.IsLoginUser);
        Assert.Equal(3, DB.Instance.USER.UserWaveDeckList.WaveDeckAll.Count);

        Game.SignIn(id);
        bool popup = false;
        // The |= latches the popup: if it shows for even one polled frame before the main menu
        // loads, the assert below catches it.
        Assert.True(Game.Until(() => (popup |= NicknamePopupOpen()) || Engine.LoadedScene == "Mainmenu"));
        Assert.False(popup);
        Assert.Equal(nick, DB.Instance.USER.UserNickName);
        Assert.Equal(3, DB.Instance.USER.UserHaveMonsterList.MonsterList.Count);
    }

    [Fact]
    public void NicknameMustBeFourToTenLettersOrDigitsAndFree()
    {
        string taken = Unique("Own");
        Game.SignIn(Unique("g-"));
        Assert.True(Game.Until(NicknamePopupOpen));
        Game.Run("type LabelNickName " + taken, "call PopupNickname.CreateAccountBtnClick");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));

        Game.SignIn(Unique("g-"));
        Assert.True(Game.Until(NicknamePopupOpen));
        // One name per rule: three letters is too short, eleven too long, Hangul is not English,
        // and the last is the one taken above. Each try is paired by index with its key.
        string[] tries = { "abc", "abcdefghijk", "닉네임닉네임", taken };
        string[] keys = { "IDSHORT", "IDLONG", "IDENGLISH", "IDEXIST" };
        for (int i = 0; i < tries.Length; i++)
        {
            Game.Run("type LabelNickName " + tries[i], "call PopupNickname.CreateAccountBtnClick");
            Assert.True(Game.Until(() => LastNotice() == Localization.dictionary[keys[i]][0]), keys[i]);
            // The notice is dismissed so it does not linger into the next try.
            UnityEngine.Object.FindObjectsOfType<PopupCommonNotice>().Last().ClickDone();
        }
        Assert.Equal("LoginScene", Engine.LoadedScene);
    }

    [Fact]
    public void MaintenanceStopsTheGameAndANewVersionSendsToTheStore()
    {
        try
        {
            PlayFabServer.TitleData["ServerCheck"] = "true";
            Game.SignIn(Unique("g-"));
            Assert.True(Game.Until(() => LastNotice() == "Inspecting gameserver."));
            Game.Find<PopupCommonNotice>().ClickDone();
            Assert.True(Engine.QuitRequested);

            PlayFabServer.TitleData["ServerCheck"] = "false";
            PlayFabServer.TitleData["GameVersion"] = "{\"VersionCode\":2}";
            PlayFabServer.TitleData["GameUpdateURL"] = "market://details?id=battleking";
            Game.SignIn(Unique("g-"));
            Assert.True(Game.Until(() => LastNotice() != null));
            Assert.Equal("market://details?id=battleking", DB.Instance.USER.GameUpdateURL);
            Assert.False(NicknamePopupOpen());
        }
        finally
        {
            // The title data is cleared even on failure, so later tests see no maintenance flag or
            // version.
            PlayFabServer.TitleData.Clear();
        }
    }
}
