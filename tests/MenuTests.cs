/*
 * These tests drive the main menu and battle scenes through Game's scripted commands and direct
 * calls. They check the paged panel slider, drag-and-release snapping, the SOUND singleton's
 * volumes and audio source, and the digit sprites of a damage number. Each test starts its own
 * scene and asserts on transforms, indices and volumes. Most end by requiring that the component
 * under test logged no errors.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PanelSlidesToTheChosenMenuWithinItsCount()
    {
        Game.Start("Mainmenu");
        yPanelCtrl panel = Game.Find<yPanelCtrl>();
        panel.MaxMenuCount = 5;

        // The expected target of -2560 for menu 2 implies pages 1280 wide. Sampling after 0.2 s
        // and requiring a value strictly between 0 and the target shows the panel slides there
        // rather than jumping.
        Game.Run("call yPanelCtrl.MenuSetPosition 2", "wait 0.2");
        float midway = panel.transform.localPosition.x;
        Game.Run("wait 3");
        Assert.InRange(midway, -2559f, -1f);
        Assert.Equal(-2560f, panel.transform.localPosition.x);

        // Index 9 is past MaxMenuCount 5, so the test expects it clamped to the last index 4,
        // which gives 4 × -1280 = -5120.
        Game.Run("call yPanelCtrl.MenuSetPosition 9", "wait 3");
        Assert.Equal(4, panel.CurrentMenuIndex);
        Assert.Equal(-5120f, panel.transform.localPosition.x);
        // The update is relative: from index 4, -1 gives index 3, so 3 × -1280 = -3840.
        Game.Run("call yPanelCtrl.MenuUpdatePosition -1", "wait 3");
        Assert.Equal(-3840f, panel.transform.localPosition.x);
        Game.NoErrorsFrom("yPanelCtrl");
    }

    [Fact]
    public void LeftwardDragOverThePanelsMovesThemAndTheReleaseSnapsToTheNextPage()
    {
        Game.Start("Mainmenu");
        yPanelCtrl panel = Game.Find<yPanelCtrl>();
        // The pointer goes from 500 to -300, 800 units leftward, and the panel is expected to
        // follow it one to one to -800. After release it should snap on to page 1 at -1280 rather
        // than back to page 0.
        Game.Run("mouse 500 0 down", "mouse -300 0 move");
        Assert.Equal(-800f, panel.transform.localPosition.x);
        Game.Unpaced(() => Game.Run("mouse -300 0 up", "wait 3"));
        Assert.Equal(1, panel.CurrentMenuIndex);
        Assert.Equal(-1280f, panel.transform.localPosition.x);
        Game.NoErrorsFrom("yScrollSnapMove");
    }

    [Fact]
    public void SoundMutesAndKeepsTheChoice()
    {
        Game.Start("Battle");
        // Music is muted before the sound volume is set. Both choices must then outlive a scene
        // load and Engine.Reset, and only one SOUND object may exist after the load.
        SOUND.Instance.MusicToggle();
        SOUND.Instance.SetSoundVolume(0.5f);
        Assert.True(SOUND.Instance.IsMusicMute());
        Assert.Equal(0f, SOUND.Instance.MusicPlayer.volume);

        AudioClip hit = new AudioClip();
        SOUND.Instance.OneShotSound(hit, 1.5f);
        // The clip just played must be the last entry of the player's Played list.
        Assert.Equal(hit, SOUND.Instance.SoundPlayer.Played[SOUND.Instance.SoundPlayer.Played.Count - 1]);

        Engine.LoadScene("Mainmenu");
        Game.Run("wait 0.1");
        Assert.Single(Object.FindObjectsOfType<SOUND>());
        Engine.Reset();
        Assert.Equal(0f, SOUND.Instance.MusicPlayer.volume);
        Assert.Equal(0.5f, SOUND.Instance.SoundPlayer.volume);
        SOUND.Instance.MusicToggle();
        Assert.Equal(1f, SOUND.Instance.MusicPlayer.volume);
        Game.NoErrors();
    }

    [Fact]
    public void SoundPlaysFromItsOwnSourceWhenTheCameraHasNone()
    {
        Game.Start("Battle");
        SOUND sound = SOUND.Instance;
        // Its player left unset, to be found on the scene's camera, which has no audio source.
        sound.SoundPlayer = null;
        // The camera is replaced by a bare object with the same name, so it has no audio source.
        // SOUND is then expected to use the source on its own object.
        Object.DestroyImmediate(GameObject.Find("Camera"));
        new GameObject("Camera");

        sound.OneShotSound(new AudioClip());
        Assert.Equal(sound.gameObject, sound.SoundPlayer.gameObject);
    }

    [Fact]
    public void NumberIsDrawnOneSpritePerDigit()
    {
        Game.Start("Battle");
        yUINumber number = new GameObject("Damage").AddComponent<yUINumber>();
        number.OnCreateNumber(305, Color.red);

        Assert.Equal(new[] { "Number_3", "Number_0", "Number_5" }, System.Array.ConvertAll(number.MyNumlist, d => d.GetComponent<UISprite>().spriteName));
        Assert.Equal(Color.red, number.MyNumlist[2].GetComponent<UISprite>().color);
        // The number 305 becomes three sprites in digit order, spaced 14 apart around the centre
        // (-14, 0, 14). Each sprite takes the given colour.
        Assert.Equal(new[] { -14f, 0f, 14f }, System.Array.ConvertAll(number.MyNumlist, d => d.transform.localPosition.x));
    }
}
