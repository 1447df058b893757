/*
 * Tests single parts of the Battle scene's HUD: the game clock's pause, resume and speed, the
 * play-speed button and its saved setting, the sliding battle message, the result banners and
 * reward popup, a reward line's drop, the life hearts and a floating damage number. Each test
 * starts the scene with Game.Start and acts through script commands to Game.Run ("wait", "tap",
 * "call") or through direct calls. It then checks object state, the Game.Screen text, or that a
 * class logged no errors.
 */
using UnityEngine;
using Xunit;

public class BattleHudTests
{
    [Fact]
    public void GametimePausesResumesAndSetsThePlaySpeed()
    {
        Game.Start("Battle");
        int paused = 0, resumed = 0;
        // The counters record how often the registered actions run; the tuple check below expects
        // each to have run exactly once.
        yGametime.Instance.AddPauseAction(() => paused++);
        yGametime.Instance.AddResumeAction(() => resumed++);

        yGametime.Instance.OnPause();
        Game.Run("wait 0.1");
        // While paused, the clock reports a zero delta even though 0.1 s of frames have passed.
        Assert.Equal(0f, yGametime.Instance.GameTimeDelta);
        yGametime.Instance.OnResume();
        yGametime.Instance.SetPlaySpeed(2);
        Game.Run("wait 0.1");

        // The expected delta is play speed 2 times a 1/30 s frame, about 0.0667, compared to five
        // decimals.
        Assert.Equal(2f / 30f, yGametime.Instance.GameTimeDelta, 5);
        Assert.Equal((1, 1), (paused, resumed));
        yGametime.Instance.SetTimeScale(yGametime.TIMESCALE.FAST);
        // FAST is expected to give a time scale of 3.
        Assert.Equal(3f, Time.timeScale);
        yGametime.Instance.SetTimeScale(yGametime.TIMESCALE.NORMAL);
        // NORMAL then gives 2, the play speed set above, not 1.
        Assert.Equal(2f, Time.timeScale);
    }

    [Fact]
    public void PlaySpeedButtonTogglesDoubleSpeedAndKeepsIt()
    {
        Game.Start("Battle");
        // One tap from the default speed switches the sprite to ui_btn_2x02 and the time scale to
        // 2.
        Game.Run("tap PlaySpeed");
        Assert.Contains("UI Root/PlaySpeed [ui_btn_2x02]", Game.Screen());
        Assert.Equal(2f, Time.timeScale);

        Game.Start("Battle");
        // The saved speed is written before the scene loads again, so the new scene starts at 2x;
        // a tap then turns it back to 1x and stores 0.
        PlayerPrefs.SetInt("GK_PLAY_SPEED", 1);
        Engine.LoadScene("Battle");
        Assert.Equal(2f, Time.timeScale);
        Game.Run("tap PlaySpeed");
        Assert.Contains("UI Root/PlaySpeed [ui_btn_2x01]", Game.Screen());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("GK_PLAY_SPEED"));
        Game.NoErrorsFrom("yPlaySpeedButton");
    }

    [Fact]
    public void BattleMessageSlidesInShowsAndClears()
    {
        Game.Start("Battle");
        yBattleMessageMachine machine = Game.Find<yBattleMessageMachine>();
        // The label's resting x, 640, is where it must be again once the message has finished.
        float home = machine.MyLabel.transform.localPosition.x;
        Assert.Equal(640f, home);

        // Calls OnMessage with Wave_1 and 2 and lets 4 s pass; the label then shows the text and
        // the machine is held in PAUSEFORSHOW.
        Game.Run("call yBattleMessageMachine.OnMessage Wave_1 2", "wait 4");
        Assert.Contains("UI Root/BattleMessage/MyLabel: Wave_1", Game.Screen());
        Assert.Equal(yBattleMessageMachine.STATE.PAUSEFORSHOW, machine.MYState);

        // Ten more seconds bring it back to WAIT, with the panel fully transparent and the label
        // back at its start.
        Game.Run("wait 10");
        Assert.Equal(yBattleMessageMachine.STATE.WAIT, machine.MYState);
        Assert.Equal(0f, machine.MyPanel.alpha);
        Assert.Equal(home, machine.MyLabel.transform.localPosition.x);
        Game.NoErrorsFrom("yBattleMessageMachine");
    }

    [Fact]
    public void BattleUiShowsTheFightBannerForThreeSecondsAndOpensTheRewardPopup()
    {
        Game.Start("Battle");
        // A disabled MonoBehaviour gets no Update, so only the direct Start calls below drive the
        // banners.
        Game.Find<yPlayMain>().enabled = false;
        yBattleUIManager ui = Game.Find<yBattleUIManager>();
        // The popup is switched off first, so the last check shows that the WIN call opened it.
        ui.PopupDungeonRewardObj.SetActive(false);

        ui.Start(yBattleUIManager.UIRES.FIGHTSTART);
        // The newest banner is the last child added under Center.
        Transform banner = ui.Center.GetChild(ui.Center.childCount - 1);
        Assert.Equal("UIResources5(Clone)", banner.name);
        // A destroyed object compares equal to null, so the banner must still exist at 2.9 s and
        // be gone by 3.1 s.
        Game.Run("wait 2.9");
        Assert.False(banner == null);
        Game.Run("wait 0.2");
        Assert.True(banner == null);

        ui.Start(yBattleUIManager.UIRES.WIN);
        Assert.Equal("UIResources0(Clone)", ui.Center.GetChild(ui.Center.childCount - 1).name);
        Assert.True(ui.PopupDungeonRewardObj.activeSelf);
        Game.NoErrorsFrom("yBattleUIManager");
    }

    [Fact]
    public void RewardLineHiddenMidDropLandsWhereAnUnhiddenOneDoes()
    {
        Game.Start("Battle");
        // Two copies of the same reward line drop together.
        TestReward shown = (Object.Instantiate(Resources.Load("UI/TestReward")) as GameObject).GetComponent<TestReward>();
        TestReward hidden = (Object.Instantiate(Resources.Load("UI/TestReward")) as GameObject).GetComponent<TestReward>();
        Game.Unpaced(() => Game.Run("wait 2.1"));
        // At 2.1 s, in the middle of its drop, one copy is switched off and on; both must still
        // end at the same label positions.
        hidden.gameObject.SetActive(false);
        hidden.gameObject.SetActive(true);
        Game.Unpaced(() => Game.Run("wait 4"));

        Assert.Equal(shown.LabelRewardType.transform.localPosition, hidden.LabelRewardType.transform.localPosition);
        Assert.Equal(shown.LabelReward.transform.localPosition, hidden.LabelReward.transform.localPosition);
        Game.NoErrorsFrom("TestReward");
    }

    [Fact]
    public void LifeUiBreaksTheLastHeart()
    {
        Game.Start("Battle");
        yPlayerLifeUI life = Game.Find<yPlayerLifeUI>();
        life.SetLife(2);
        GameObject last = life.HeartList[1];
        // With two hearts, the second sits at x = 32.
        Assert.Equal(32f, last.transform.localPosition.x);
        // After 2 s the list must hold one entry, the broken heart's object must be destroyed, and
        // the first heart must remain.
        life.BreakeHeart();
        Game.Run("wait 2");

        Assert.Single(life.HeartList);
        Assert.True(last == null);
        Assert.False(life.HeartList[0] == null);
        Game.NoErrorsFrom("yPlayHeart");
    }

    [Fact]
    public void DamageNumberPopsUpShrinksBackAndGoes()
    {
        Game.Start("Battle");
        GameObject number = new GameObject("Number");
        yDamageNumberAction action = number.AddComponent<yDamageNumberAction>();
        action.Init(2f);
        float top = 0f;
        // Samples every 0.03 s for at most 30 steps (0.9 s), stopping once the object is
        // destroyed, and keeps the peak x scale.
        for (int i = 0; i < 30 && number != null; i++)
        {
            Game.Run("wait 0.03");
            if (number != null)
                top = Mathf.Max(top, number.transform.localScale.x);
        }
        // The peak must equal the 2 passed to Init, and the object must be gone within the sampled
        // time.
        Assert.Equal(2f, top);
        Assert.True(number == null);
        Game.NoErrorsFrom("yDamageNumberAction");
    }
}
