/*
 * Drives the main menu and both cutscenes by building a Session from command strings such as
 * click, mouse, frames, point, load and press, then checking the text that Run and Show return
 * along with objects looked up by name. Each test starts its own Session and replays its commands
 * in order, so a later command acts on the state that the earlier ones left. ItemSelect.StopGame
 * is static and is read directly, and it is what shows whether a menu panel or fade has taken
 * over. Frame counts are part of what is tested, because the panels and fades move over a set
 * number of frames.
 */
using UnityEngine;
using Xunit;

// The main menu and the two cutscenes.
public class MenuTests
{
    [Fact]
    public void StartPromptWaitsForTheFirstClickWhichFiresNoShot()
    {
        var game = new Session("frames 1");
        var shown = game.Show();
        Assert.Contains("cursor locked True", shown);
        Assert.Contains("text FireToStart: Fire to start", shown);
        Assert.DoesNotContain("texture Mouse", shown);
        Assert.Contains("inset (0, 0, 1024, 768)", game.Show("ScreenA"));
        Assert.Contains("inset (0, 0, 1024, 768)", game.Show("Blackscreen"));

        // The first click only removes the prompt and the black screen: it spawns no smoke and
        // leaves the character standing.
        shown = game.Run("click", "show");
        Assert.DoesNotContain("FireToStart", shown);
        Assert.DoesNotContain("Blackscreen", shown);
        Assert.Equal(0, Session.Find("Blackscreen").guiTexture.color.a);
        Assert.Null(Session.Find("Smoke(Clone)"));
        Assert.Equal("stand_menu", Session.Script<SkeltonChr>("Controls").Movement);
        Assert.False(ItemSelect.StopGame);

        // Escape gives the locked cursor back.
        Assert.Contains("cursor locked False", game.Run("press Escape", "show"));
    }

    [Fact]
    public void AimingTurnsFifteenDegreesAUnitWithinSixtyDegreesOfPitchOnlyWhileTheMenuRuns()
    {
        // Mouse input before the first click leaves the camera unturned.
        var game = new Session("mouse 1 0");
        Assert.Contains("rotation (0.00, 0.00, 0.00)", game.Show("MenuCamera"));
        game.Run("click", "mouse 1 0");
        Assert.Contains("rotation (0.00, 15.00, 0.00)", game.Show("MenuCamera"));
        // Traced: one unit of x moves the yaw from 15 back to 0, while 10 units of y would be 150
        // degrees of pitch, so the pitch is held at -60 and shows as 300.
        game.Run("mouse -1 10");
        Assert.Contains("rotation (300.00, 0.00, 0.00)", game.Show("MenuCamera"));
        // Three units back give -60 + 45 = -15, which shows as 345.
        game.Run("mouse 0 -3");
        Assert.Contains("rotation (345.00, 0.00, 0.00)", game.Show("MenuCamera"));

        // Shooting Controls raises a panel: the menu stops turning.
        game.Run("mouse 0 -1", "click", "mouse 2 0");
        Assert.Contains("rotation (0.00, 0.00, 0.00)", game.Show("MenuCamera"));
    }

    [Fact]
    public void ShootingControlsKillsItThenRaisesTheControlsPanelAndTheBackButton()
    {
        // The second click aims straight ahead, at Controls.
        var game = new Session("click", "click");
        Assert.Contains("sound MenuCamera: ShootSound", game.Show());
        Assert.Contains("animation shoot", game.Show("Gun"));
        var smoke = Session.Find("Smoke(Clone)").transform.position;
        Assert.Equal(9.5f, smoke.z, 2);
        var controls = game.Show("Controls");
        Assert.Contains("SkeltonChr.Movement = die", controls);
        Assert.Contains("animation die", controls);
        Assert.Contains("collider enabled False", controls);
        Assert.True(ItemSelect.StopGame);

        // 53 frames after the shot the panel's Mouse texture is still not shown; it appears after
        // the next mouse move.
        game.Run("frames 53");
        Assert.DoesNotContain("texture Mouse", game.Show());
        game.Run("mouse 2 1");
        var shown = game.Show();
        Assert.Contains("texture ScreenA: ControlImage", shown);
        Assert.Contains("texture Mouse: Mouse", shown);
        Assert.Contains("inset (532.5, 394.5, 0, 0)", game.Show("Mouse"));

        // After another 102 frames the panel has risen from its resting y of -1 to 0, and the back
        // button is up.
        game.Run("frames 102");
        Assert.Equal(0, Session.Find("ScreenA").transform.position.y);
        Assert.Contains("texture BackBtn", game.Show());
    }

    [Fact]
    public void AClickThatMeetsNothingChangesNothing()
    {
        // Turning 45 degrees left before the shot makes the click hit nothing, so the panel stays
        // at -1.
        var game = new Session("click", "mouse -3 0", "click", "frames 60");
        Assert.Null(Session.Find("Smoke(Clone)"));
        Assert.False(ItemSelect.StopGame);
        Assert.Equal(-1, Session.Find("ScreenA").transform.position.y);
        Assert.Equal("stand_menu", Session.Script<SkeltonChr>("About").Movement);
    }

    [Fact]
    public void BackBringsTheCharactersBackAndSlidesThePanelDown()
    {
        // One unit left aims at About; the 160 frames let the panel finish rising before BackBtn
        // is pointed at and clicked.
        var game = new Session("click", "mouse -1 0", "click", "frames 160", "point BackBtn", "click");
        var shown = game.Show();
        Assert.DoesNotContain("texture BackBtn", shown);
        Assert.Contains("sound BackBtn: BackBtn", shown);
        var about = game.Show("About");
        Assert.Contains("SkeltonChr.Movement = stand_menu", about);
        Assert.Contains("animation stand_menu", about);
        Assert.Contains("collider enabled True", about);
        // StopGame stays true while the panel slides down, and turns false only once it is back at
        // -1.
        Assert.True(ItemSelect.StopGame);

        game.Run("frames 102");
        Assert.Equal(-1, Session.Find("ScreenA").transform.position.y);
        shown = game.Show();
        Assert.DoesNotContain("texture Mouse", shown);
        Assert.Contains("cursor locked True", shown);
        Assert.False(ItemSelect.StopGame);

        // Once the menu is live again, a click can kill About again.
        game.Run("click");
        Assert.Equal("die", Session.Script<SkeltonChr>("About").Movement);
    }

    [Fact]
    public void ShootingStartGameFadesToHalfBlackThenLoadsTheFirstCutscene()
    {
        // One unit right aims at Start game.
        var game = new Session("click", "mouse 1 0", "click");
        Assert.Contains("texture Blackscreen: Blackscreen alpha 0", game.Show());
        Assert.True(ItemSelect.StopGame);
        game.Run("frames 53");
        Assert.Equal(0, Session.Find("Blackscreen").guiTexture.color.a);
        // The fade holds at 0 for 53 frames, then rises by about a hundredth per frame, reaching
        // 0.25 after 26 frames and 0.5 after some 25 more.
        game.Run("frames 26");
        Assert.Equal(0.25f, Session.Find("Blackscreen").guiTexture.color.a, 2);
        int frames = 0;
        while (Session.Find("Blackscreen").guiTexture.color.a < 0.5f && frames++ < 100) game.Run("frames 1");
        Assert.InRange(frames, 24, 26);
        frames = 0;
        // The && skips the increment on the run that names the level, so frames counts only the
        // runs before it; the cap of 100 stops the loop if the level never loads.
        while (!game.Run("frames 1").Contains("level CutScene_1") && frames++ < 100) { }
        Assert.InRange(frames, 71, 73);
    }

    [Fact]
    public void TheFirstCutsceneShowsItsFirstCameraThenStartsTheLevel()
    {
        var game = new Session("load CutScene_1", "frames 1");
        Assert.True(Session.Find("Camera_1").camera.enabled);
        Assert.False(Session.Find("Camera_2").camera.enabled);
        Assert.Contains("guiTexture enabled True texture Window_1 inset (0, 0, 1024, 768) color (0.5, 0.5, 0.5, 0)", game.Show("Blackscreen"));
        var music = Session.Find("CutScene_1Music").audio;
        // The opening frames 1 plus CutSceneLength * 60 - 2 frames leave one frame short of
        // CutSceneLength * 60 in all, so the level must not load yet and the music must still be
        // playing.
        Assert.DoesNotContain("level Level_1", game.Run($"frames {Levels.CutSceneLength * 60 - 2}"));
        Assert.True(music.isPlaying);
        Assert.Contains("level Level_1", game.Run("frames 1"));
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void TheClosingCutsceneGoesBackToTheMainMenu()
    {
        var game = new Session("load CutScene_2", "frames 1");
        // The closing cutscene opens at half black, where the first one opened at clear.
        Assert.Contains("guiTexture enabled True texture Window_1 inset (0, 0, 1024, 768) color (0.5, 0.5, 0.5, 0.5)", game.Show("Blackscreen"));
        var music = Session.Find("CutScene_2Music").audio;
        Assert.Contains("level MainMenu", game.Run($"frames {Levels.CutSceneLength * 60}"));
        Assert.False(music.isPlaying);
    }
}
