/*
 * Checks Level_1's world through Session command scripts. It covers enemies rising, chasing,
 * striking, dying and spawning, both near car parts and on a timer. It also covers picking up,
 * carrying and delivering parts to MainCar, death and the checkpoint load, and the pause, confirm
 * and main menu buttons. Tests start from a new Session, usually Session.Level1, and steer the
 * world by moving the player or enemy transforms and by setting the scripts' static fields. They
 * then read show output, transforms and fields. FetchTheWheel and Die are shared steps that
 * several tests replay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The world of Level_1: enemies, car parts, delivery, death, checkpoint and the menus.
public class WorldTests
{
    /// <summary>
    /// Looked up by name on every read, so a destroyed or newly spawned object is seen at once.
    /// </summary>
    static Enemies Enemy => Session.Script<Enemies>("Enemy(Clone)");
    static Transform Player => Session.Find("Player").transform;
    static Transform Car => Session.Find("MainCar").transform;
    /// <summary>
    /// Enemies are children of Enimes, so its child count is the number present.
    /// </summary>
    static int EnemyCount => Session.Find("Enimes").transform.childCount;

    // Walks from the start to the Wheel, picks it up and walks back to MainCar.
    static readonly string[] FetchTheWheel =
        { "axis Horizontal 1", "frames 170", "axis Horizontal -1", "frames 170", "axis Horizontal 0", "axis Vertical 1", "frames 125", "axis Vertical 0" };

    /// <summary>
    /// Dropping the player to y -150, below the level, kills them within one frame and sets Life to
    /// 0. The output printed in that frame is returned.
    /// </summary>
    static string Die(Session game)
    {
        Player.position = new Vector3(445, -150, 610);
        return game.Run("frames 1");
    }

    [Fact]
    public void AnEnemyRisesThenWalksToThePlayerAndStrikes()
    {
        // Before the start click the enemy plays its rise. 130 frames after the click the rise is
        // over, and at z 575, 35 units from the player, it has not moved.
        var game = new Session("load Level_1", "frames 1");
        Assert.Contains("animation intro", game.Show("Enemy(Clone)"));
        Assert.Contains("sound Enemy(Clone): RiseSound", game.Show());
        game.Run("click", "frames 130");
        Assert.False(Enemy.RiseUp);
        Assert.Equal(575, Enemy.transform.position.z);

        // At z 600, 10 units from the player, it walks 5 units in 30 frames.
        Enemy.transform.position = new Vector3(445, 0, 600);
        game.Run("frames 30");
        Assert.Equal("walk", Enemy.DoThisAnimation);
        Assert.Equal(605, Enemy.transform.position.z, 1);
        Assert.Contains("sound objSkeleton", game.Show());
        int frames = 0;
        while (Soilder_1Movments.Life == 100 && frames++ < 200) game.Run("frames 1");
        Assert.InRange(frames, 60, 100);
        // The strike lands at 2.5 units and costs 15 health. The L85A1 hit sound follows one frame
        // later, and the blood overlay clears within 12 frames.
        Assert.Equal(2.5f, Vector3.Distance(Enemy.transform.position, Player.position), 1);
        var shown = game.Show();
        Assert.Contains("text Player_Health: 85", shown);
        Assert.Contains("sound Enemy(Clone): Attack1Sound", shown);
        Assert.Contains("sound L85A1: Hit", game.Run("frames 1", "show"));
        Assert.True(Session.Find("Blood_Screen").guiTexture.enabled);
        game.Run("frames 12");
        Assert.False(Session.Find("Blood_Screen").guiTexture.enabled);
    }

    [Fact]
    public void EnemiesStandWalkOrRunByDistanceOnTheGroundAndOnlyWhilePlaying()
    {
        var game = Session.Level1("frames 60");
        // At z 579, 31 units from the player, the enemy stands still.
        Enemy.transform.position = new Vector3(445, 0, 579);
        game.Run("frames 30");
        Assert.Equal("stand", Enemy.DoThisAnimation);
        Assert.Equal(579, Enemy.transform.position.z);

        // Placed 3 units up and 10 units away, it falls to the ground and walks 2 units per 12
        // frames.
        Enemy.transform.position = new Vector3(445, 3, 600);
        game.Run("frames 45");
        Assert.Equal(0, Enemy.transform.position.y);
        Assert.Equal("walk", Enemy.DoThisAnimation);
        float z = Enemy.transform.position.z;
        game.Run("frames 12");
        Assert.Equal(2, Enemy.transform.position.z - z, 1);

        // At z 590, 20 units away, it runs, covering 3 units in 13 frames.
        Enemy.transform.position = new Vector3(445, 0, 590);
        game.Run("frames 13");
        Assert.Equal("run", Enemy.DoThisAnimation);
        Assert.Equal(593, Enemy.transform.position.z, 1);

        // Escape takes 12 frames to set StopGame, so from 15 frames on the enemy is frozen.
        game.Run("press Escape", "frames 15");
        z = Enemy.transform.position.z;
        game.Run("frames 30");
        Assert.Equal(z, Enemy.transform.position.z);
    }

    [Fact]
    public void AShotEnemyDiesSinksAndGoes()
    {
        // The rifle shot after the 180-degree turn kills the enemy at its starting life. It plays
        // die, loses its collider and sits at y -0.3. It is destroyed between 290 and 302 frames
        // later. enemy is kept in a variable because Enemy would find a new object by name.
        var game = Session.Level1("frames 60", "mouse 18 0", "click");
        var enemy = Enemy;
        Assert.Contains("animation die", game.Show("Enemy(Clone)"));
        Assert.False(enemy.collider.enabled);
        Assert.Equal(-0.3f, enemy.transform.position.y, 3);
        game.Run("frames 290");
        Assert.True(enemy);
        game.Run("frames 12");
        Assert.False(enemy);
    }

    [Fact]
    public void AnEnemyThatFallsBelowTheLevelIsRemoved()
    {
        var game = Session.Level1();
        var enemy = Enemy;
        // Below the level, the enemy is destroyed within one frame.
        enemy.transform.position = new Vector3(445, -150, 575);
        game.Run("frames 1");
        Assert.False(enemy);
    }

    [Fact]
    public void NearingAPartBringsEnemiesAndTheEmptyHandedPlayerPicksItUp()
    {
        // Moving right for 100 frames brings the player near the Wheel at (470, 0, 610). That adds
        // two enemies, children 1 and 2, each within 10 units of it on x and z.
        var game = Session.Level1("axis Horizontal 1", "frames 100");
        Assert.Equal(3, EnemyCount);
        var wheel = new Vector3(470, 0, 610);
        foreach (Transform enemy in Enumerable.Range(1, 2).Select(i => Session.Find("Enimes").transform.GetChild(i)))
            Assert.True(System.Math.Abs(enemy.position.x - wheel.x) <= 10 && System.Math.Abs(enemy.position.z - wheel.z) <= 10);

        // 70 more frames reach the Wheel. It is picked up, leaving a single object named Wheel,
        // and the message clears within 120 frames.
        game.Run("frames 70", "axis Horizontal 0", "frames 1");
        Assert.Equal("Wheel", Soilder_1Movments.PartName);
        Assert.Single(Engine.All, o => o.name == "Wheel");
        var shown = game.Show();
        Assert.Contains("texture GUI_CarryObject: WheelIcon", shown);
        Assert.Contains("sound CarryObject_On: CarryObject_On", shown);
        Assert.Contains("texture BackMessageText", shown);
        Assert.Contains("text MessageL1: You found a part of the car.", shown);
        Assert.Contains("text MessageL2", shown);
        game.Run("frames 120");
        Assert.DoesNotContain("MessageL1", game.Show());
    }

    [Fact]
    public void CarryingOnePartAnotherOnlyWarns()
    {
        var game = Session.Level1();
        // Standing on the Wheel picks it up. Moving next to an Engine at (420, 0, 610) then leaves
        // both Engine objects in place and only shows the warning.
        Player.position = new Vector3(470, 0, 610);
        game.Run("frames 130");
        Player.position = new Vector3(420, 0, 610);
        game.Run("frames 1");
        Assert.Equal("Wheel", Soilder_1Movments.PartName);
        Assert.Equal(2, Engine.All.Count(o => o.name == "Engine"));
        Assert.Contains("text MessageL1: You can't carry more than more one object", game.Show());
        Assert.Contains("texture GUI_CarryObject: WheelIcon", game.Show());
    }

    [Fact]
    public void EnemiesComeAgainOnlyAfterThePlayerWasThirtyFiveAway()
    {
        var game = Session.Level1();
        // Approaching the Wheel spawns its two enemies. Backing off to x 440, 30 units away, and
        // returning spawns none. Going to (445, 0, 650), √(25² + 40²) ≈ 47 units away, re-arms it,
        // so the next return adds two more.
        Player.position = new Vector3(460, 0, 610);
        game.Run("frames 1");
        Assert.Equal(3, EnemyCount);
        Player.position = new Vector3(440, 0, 610);
        game.Run("frames 1");
        Player.position = new Vector3(460, 0, 610);
        game.Run("frames 1");
        Assert.Equal(3, EnemyCount);
        Player.position = new Vector3(445, 0, 650);
        game.Run("frames 1");
        Player.position = new Vector3(460, 0, 610);
        game.Run("frames 1");
        Assert.Equal(5, EnemyCount);
    }

    [Fact]
    public void EveryPartButTheMirrorSendsAnEnemyEveryThirtySeconds()
    {
        // Escape pauses play, yet the timer still spawns. Five parts each send one enemy between
        // frames 530 and 540, and five more after 1800 further frames.
        var game = Session.Level1("press Escape", "frames 530");
        Assert.Equal(1, EnemyCount);
        game.Run("frames 10");
        Assert.Equal(6, EnemyCount);
        game.Run("frames 1800");
        Assert.Equal(11, EnemyCount);
    }

    [Fact]
    public void APartGlowsNearThePlayerAndFadesAway()
    {
        var game = Session.Level1();
        var wheel = Engine.All.Last(o => o.name == "Wheel").renderer.material;
        // Seven units from the Wheel, its red channel peaks near 1 within 40 frames and is between
        // 0.75 and 0.85 by 60. About 47 units away, 30 frames dim it to 0.61 or less.
        Player.position = new Vector3(463, 0, 610);
        game.Run("frames 40");
        Assert.True(wheel.color.r >= 0.99f);
        game.Run("frames 20");
        Assert.InRange(wheel.color.r, 0.75f, 0.85f);
        Player.position = new Vector3(445, 0, 570);
        game.Run("frames 30");
        Assert.True(wheel.color.r <= 0.61f);
    }

    [Fact]
    public void DeliveringAPartFitsItOnTheCarAndSavesTheCheckpoint()
    {
        // FetchTheWheel leaves the player by MainCar with the Wheel. The click fits it by hiding
        // the car's Wheel child and showing Wheel_real, and CheckPoint stores a count of 1.
        var game = Session.Level1(FetchTheWheel);
        game.Run("click");
        Assert.False(Car.Find("Wheel").renderer.enabled);
        Assert.True(Car.Find("Wheel_real").renderer.enabled);
        var shown = game.Show();
        Assert.Contains("text PartsCount: 1/6", shown);
        Assert.Contains("text GUICheckpoint", shown);
        Assert.Contains("sound CarryObject_Off", shown);
        Assert.Contains("texture GUI_CarryObject: none", shown);
        Assert.Equal(string.Empty, Soilder_1Movments.PartName);
        Assert.Equal(1, Session.Script<CheckPoint>("Player").PartsCount);
        game.Run("frames 60");
        Assert.DoesNotContain("GUICheckpoint", game.Show());
    }

    [Fact]
    public void TheSixthPartWinsAndEmptyHandsDeliverNothing()
    {
        var game = Session.Level1();
        // By the car at (445, 0, 626), a click with empty hands delivers nothing.
        Player.position = new Vector3(445, 0, 626);
        game.Run("click");
        Assert.Equal(0, Soilder_1Movments.PartsCount);
        Assert.DoesNotContain("GUICheckpoint", game.Show());

        (Soilder_1Movments.PartsCount, Soilder_1Movments.PartName) = (5, "Mirror");
        game.Run("click");
        Assert.True(Soilder_1Movments.StopGame);
        Assert.Contains("text PartsCount: 6/6", game.Show());
        Assert.Contains("level CutScene_2", game.Run("frames 30"));
    }

    [Fact]
    public void DyingFadesShrinksAndOffersTheCheckpointAndTheMenu()
    {
        // Dying while scoped drops the scope and stops the music. Over 100 frames the controller
        // shrinks to 0.5 and the black screen fades past half. LoadGame and the menu button then
        // appear with a free cursor, and one frame later all enemies are gone.
        var game = Session.Level1("rclick", "frames 1");
        Die(game);
        Assert.Equal(0, Soilder_1Movments.Life);
        var shown = game.Show();
        Assert.DoesNotContain("sound MainCamera", shown);
        Assert.False(Session.Find("SniperScope").guiTexture.enabled);
        Assert.Contains("texture Blackscreen", shown);
        Assert.Contains("animation die", game.Run("frames 1", "show L85A1"));
        game.Run("frames 100");
        Assert.Equal(0.5f, Player.GetComponent<CharacterController>().height, 1);
        Assert.True(Session.Find("Blackscreen").guiTexture.color.a >= 0.5f);
        shown = game.Show();
        Assert.Contains("texture LoadGame", shown);
        Assert.Contains("texture GoToMainMenu", shown);
        Assert.Contains("cursor locked False shown True", shown);
        game.Run("frames 1");
        Assert.Equal(0, EnemyCount);
    }

    [Fact]
    public void LoadingWithNoPartDeliveredRestartsTheLevel()
    {
        // Shots, a thrown grenade and death all happen before any delivery. LoadGame then restarts
        // the level: health, part count, every ammo count and the rifle return to their start
        // values. The player reappears 5 units above the start at height 2.3 and is on the ground
        // within 60 frames. Positions are compared as formatted text.
        var game = Session.Level1("hold mouse0", "frames 30", "release mouse0", "press 4", "frames 130", "click", "frames 30");
        Die(game);
        game.Run("frames 110", "point LoadGame", "click");
        var shown = game.Show();
        Assert.Contains("text Player_Health: 100", shown);
        Assert.Contains("text PartsCount: 0/6", shown);
        Assert.Contains("text Bullets: 10/30", shown);
        Assert.DoesNotContain("LoadGame", shown);
        Assert.DoesNotContain("Blackscreen", shown);
        var soldier = Session.Script<Soilder_1Movments>("Player");
        Assert.Equal(new object[] { 12, 10, 30, 10, 3 }, new object[] { soldier.ListWeapponBullets[2], soldier.ListWeapponStore[2], soldier.ListWeapponBullets[3], soldier.ListWeapponStore[3], soldier.GrenadeCount });
        Assert.Equal("L85A1", soldier.CharPlayerName);
        Assert.Equal(new Vector3(445, 5, 610).ToString(), Player.position.ToString());
        Assert.Equal(2.3f, Player.GetComponent<CharacterController>().height);
        Assert.False(Soilder_1Movments.StopGame);
        game.Run("frames 60");
        Assert.Equal(0, Player.position.y);
    }

    [Fact]
    public void LoadingAfterADeliveryRestoresWhatItSaved()
    {
        var game = Session.Level1(FetchTheWheel);
        // Life is set to 70 and rounds are fired after the checkpoint was saved. Loading must
        // bring back the saved Life and a full rifle, not these later values.
        game.Run("click", "frames 60");
        Soilder_1Movments.Life = 70;
        Player.position = new Vector3(445, 0, 600);
        game.Run("hold mouse0", "frames 30", "release mouse0");
        Die(game);
        game.Run("frames 110", "point LoadGame", "click");
        var shown = game.Show();
        Assert.Contains("text PartsCount: 1/6", shown);
        Assert.Contains("text Bullets: 10/30", shown);
        Assert.Equal(Session.Script<CheckPoint>("Player").Life, Soilder_1Movments.Life);
        Assert.Equal(1, Soilder_1Movments.PartsCount);
    }

    [Fact]
    public void EscapePausesAndResumeGoesOn()
    {
        // The pause menu appears at once, but StopGame turns on only 12 frames later; pressing
        // Escape again while paused changes nothing.
        var game = Session.Level1("press Escape");
        var shown = game.Show();
        foreach (var name in new[] { "ResumeGame", "LoadGame", "GoToMainMenu", "ExitGame", "Mouse" }) Assert.Contains("texture " + name, shown);
        Assert.False(Soilder_1Movments.StopGame);
        game.Run("frames 12");
        Assert.True(Soilder_1Movments.StopGame);
        Assert.Equal(shown, game.Run("press Escape", "frames 12", "show"));

        // Resume hides the menu and relocks the cursor at once, and play resumes 12 frames later.
        // LoadGame from the pause menu puts the player back at the start spot.
        game.Run("point ResumeGame", "click");
        shown = game.Show();
        Assert.DoesNotContain("texture ResumeGame", shown);
        Assert.DoesNotContain("texture LoadGame", shown);
        Assert.Contains("cursor locked True", shown);
        game.Run("frames 12");
        Assert.False(Soilder_1Movments.StopGame);
        game.Run("press Escape", "frames 12", "point LoadGame", "click");
        Assert.Equal(new Vector3(445, 5, 610).ToString(), Player.position.ToString());
    }

    [Fact]
    public void GoToMainMenuAsksThenYesLoadsTheMenuAndNoGoesBack()
    {
        // No closes the confirm box and keeps the paused menu; Yes loads MainMenu.
        var game = Session.Level1("press Escape", "frames 12", "point GoToMainMenu", "click");
        var shown = game.Show();
        foreach (var name in new[] { "GUI_ConfirmMainMenu", "ConfirmMainMenu_Yes", "ConfirmMainMenu_No" }) Assert.Contains("texture " + name, shown);
        game.Run("point ConfirmMainMenu_No", "click", "frames 12");
        shown = game.Show();
        Assert.DoesNotContain("ConfirmMainMenu", shown);
        Assert.Contains("texture ResumeGame", shown);
        Assert.True(Soilder_1Movments.StopGame);

        game.Run("point GoToMainMenu", "click", "point ConfirmMainMenu_Yes");
        Assert.Contains("level MainMenu", game.Run("click"));
    }

    [Fact]
    public void YesAndNoDoNothingWhileTheirDialogIsHidden()
    {
        var game = Session.Level1();
        // Each Yes or No button is shown alone while its dialog stays hidden. Clicking it must
        // load nothing, quit nothing and leave play running.
        foreach (var name in new[] { "ConfirmMainMenu_Yes", "ConfirmExit_Yes", "ConfirmMainMenu_No", "ConfirmExit_No" })
        {
            Session.Find(name).guiTexture.enabled = true;
            Assert.DoesNotContain("level", game.Run("point " + name, "click", "frames 12"));
            Assert.False(game.Game.Quit);
            Assert.False(Soilder_1Movments.StopGame);
        }
    }

    [Fact]
    public void ExitAsksThenNoGoesBackAndYesQuits()
    {
        // No returns to the pause menu; Yes prints quit as its last line and sets Quit.
        var game = Session.Level1("press Escape", "frames 12", "point ExitGame", "click");
        var shown = game.Show();
        foreach (var name in new[] { "GUI_ConfirmExit", "ConfirmExit_Yes", "ConfirmExit_No" }) Assert.Contains("texture " + name, shown);
        game.Run("point ConfirmExit_No", "click");
        shown = game.Show();
        Assert.DoesNotContain("ConfirmExit", shown);
        Assert.Contains("texture ExitGame", shown);

        game.Run("point ExitGame", "click", "point ConfirmExit_Yes");
        Assert.EndsWith("quit\n", game.Run("click").Replace("\r", ""));
        Assert.True(game.Game.Quit);
    }

    [Fact]
    public void ButtonsAnswerThePointerWithColourSizePositionTextureAndSound()
    {
        // Hovering tints the button to (1, 0.8, 0.2), swaps its texture and plays its enter sound,
        // and pressing plays Mouse_Down. A bare point moves the pointer off, which restores grey
        // 0.5 and plays the exit sound.
        var game = Session.Level1("press Escape", "frames 12", "point ResumeGame", "frames 1");
        var resume = Session.Find("ResumeGame").guiTexture;
        Assert.Equal((1f, 0.8f, 0.2f), (resume.color.r, resume.color.g, resume.color.b));
        Assert.Contains("texture ResumeGame: MouseEnter", game.Show());
        Assert.Contains("sound ResumeGame: Mouse_Enter", game.Show());
        game.Run("hold mouse0", "frames 1");
        Assert.Contains("sound ResumeGame: Mouse_Down", game.Show());
        game.Run("point", "release mouse0", "frames 1");
        Assert.Equal((0.5f, 0.5f, 0.5f), (resume.color.r, resume.color.g, resume.color.b));
        Assert.Contains("sound ResumeGame: Mouse_Exit", game.Show());

        // Hovering GoToMainMenu puts its x scale at 0.1 after 20 frames and 0.05 after 30, and
        // moving off sets it to 0. Pressing ExitGame lowers it from y 0.5 to 0.495 until release.
        game.Run("point GoToMainMenu", "frames 20");
        var scale = Session.Find("GoToMainMenu").transform;
        Assert.Equal(0.1f, scale.localScale.x, 2);
        game.Run("frames 10");
        Assert.Equal(0.05f, scale.localScale.x, 2);
        game.Run("point", "frames 1");
        Assert.Equal(0, scale.localScale.x);

        var exit = Session.Find("ExitGame").transform;
        game.Run("point ExitGame", "hold mouse0", "frames 1");
        Assert.Equal(0.495f, exit.position.y, 3);
        game.Run("release mouse0", "frames 1");
        Assert.Equal(0.5f, exit.position.y, 3);
    }

    [Fact]
    public void ANewGameAfterDyingStartsLikeTheFirst()
    {
        // A full run from MainMenu through its start path reaches Level_1. There the Wheel is
        // fetched and delivered, and the Door is picked up at (470, 0, 635) before dying.
        var game = new Session(new[] { "click", "mouse 1 0", "click", "frames 200", "frames 480", "click", "frames 65" }.Concat(FetchTheWheel).ToArray());
        Assert.Equal("Wheel", Soilder_1Movments.PartName);
        game.Run("click");
        Player.position = new Vector3(470, 0, 635);
        game.Run("frames 1");
        Assert.Equal("Door", Soilder_1Movments.PartName);
        Die(game);
        // After going back through the menu and the same start path, Level_1 must start as on the
        // first run: full health, no parts, nothing carried, the start screen up and a living
        // player.
        game.Run("frames 110", "point GoToMainMenu", "click", "point ConfirmMainMenu_Yes", "click", "mouse 1 0");
        Assert.Contains("rotation (0.00, 0.00, 0.00)", game.Show("MenuCamera"));
        var loaded = game.Run("click", "mouse 1 0", "click", "frames 200", $"frames {Levels.CutSceneLength * 60}");
        Assert.EndsWith("level Level_1\n", loaded.Replace("\r", ""));
        game.Run("frames 30");
        Assert.Equal((100, 0, string.Empty, true), (Soilder_1Movments.Life, Soilder_1Movments.PartsCount, Soilder_1Movments.PartName, Soilder_1Movments.StopGame));
        Assert.Contains("texture DescToStartGame", game.Show());
        Assert.False(Session.Script<Soilder_1Movments>("Player").ImDied);
    }
}
