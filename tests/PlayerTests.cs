/*
 * Drives Level_1 through Session command scripts and checks the player's side of play: the start
 * screen, movement, the flashlight and car arrow, and each weapon's firing, reloading, scope,
 * switching and grenade throws. Each test builds a new Session, which resets the scripts' statics,
 * so tests share no state; the assembly runs them one at a time. Most tests start from
 * Session.Level1, where the start click has been made and 65 frames have raised the rifle. Checks
 * read the printed show output, GameObjects found by name and the scripts' public fields.
 */
using System;
using UnityEngine;
using Xunit;

// What the player does in Level_1.
public class PlayerTests
{
    /// <summary>
    /// Looked up by name on every read, so each access sees whatever object is in the scene at that
    /// moment.
    /// </summary>
    static Soilder_1Movments Soldier => Session.Script<Soilder_1Movments>("Player");
    static Vector3 PlayerAt => Session.Find("Player").transform.position;
    static Enemies Enemy => Session.Script<Enemies>("Enemy(Clone)");

    [Fact]
    public void TheStartScreenWaitsForAClickThenRaisesTheRifle()
    {
        // Loading Level_1 directly and running one frame leaves the start screen up, before any
        // click.
        var game = new Session("load Level_1", "frames 1");
        Assert.Contains("texture DescToStartGame", game.Show());
        Assert.Contains("inset (-512, -384, 1024, 768)", game.Show("Blood_Screen"));
        Assert.True(Soilder_1Movments.StopGame);

        // The click dismisses the start screen. The HUD then marks slot 3 as held and shows the
        // rifle's count as spares/magazine, 10/30, and the music starts.
        game.Run("click");
        var shown = game.Show();
        Assert.DoesNotContain("DescToStartGame", shown);
        Assert.Contains("texture GUI_Item3: GUI_Item3_Down", shown);
        Assert.Contains("texture GUI_Item2: GUI_Item2_Up", shown);
        Assert.Contains("texture GUI_Weapon: GUI_Weapon_3", shown);
        Assert.Contains("text Bullets: 10/30", shown);
        Assert.Contains("sound MainCamera: Music", shown);
        Assert.Contains("sound L85A1: WeaponUp", shown);
        Assert.Contains("animation up", game.Show("L85A1"));
        // Only the held rifle's model exists; the other weapons' models are absent until switched
        // to.
        Assert.Null(Session.Find("P22"));
        Assert.Null(Session.Find("Knife"));
        Assert.Null(Session.Find("Grenade"));
        Assert.False(Soilder_1Movments.StopGame);
    }

    [Fact]
    public void ThePlayerWalksRunsJumpsAndTurnsOnlyOncePlaying()
    {
        // Vertical is held before the click, yet 30 frames later the player is still at z 610, so
        // input is ignored while StopGame is set.
        var game = new Session("load Level_1", "axis Vertical 1", "frames 30");
        Assert.Equal(610, PlayerAt.z);
        game.Run("click", "frames 10");
        float z = PlayerAt.z;
        // Walking covers 8 units over 60 frames; the 10 frames before the measurement let movement
        // get under way.
        game.Run("frames 60");
        Assert.Equal(8, PlayerAt.z - z, 2);
        Assert.Equal("walk", Soldier.Movement);
        Assert.Contains("sound WeaponsHandel: Footsteps", game.Show());

        // Shift is held 60 frames before measuring, so the running pace of 12 units per 60 frames
        // is read after the change from walking.
        game.Run("hold LeftShift", "frames 60");
        z = PlayerAt.z;
        game.Run("frames 60");
        Assert.Equal(12, PlayerAt.z - z, 2);
        Assert.Equal("run", Soldier.Movement);

        // Stopping and pressing Space lifts the player above y 2 within 10 frames; 120 more frames
        // bring them back down to y 0.
        game.Run("release LeftShift", "axis Vertical 0", "press Space", "frames 10");
        Assert.True(PlayerAt.y > 2);
        game.Run("frames 120");
        Assert.Equal(0, PlayerAt.y);

        // Mouse x of 3 at the unscoped sensitivityX of 10 turns the player 3 × 10 = 30 degrees.
        game.Run("mouse 3 0");
        Assert.Equal(30, Session.Find("Player").transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void MouseYTiltsTheCameraOnceTheMenusStartGameShotLedHere()
    {
        // With Level_1 loaded directly, mouse Y leaves the camera untilted.
        var game = new Session("load Level_1", "click", "mouse 0 1");
        Assert.Contains("rotation (0.00, 0.00, 0.00)", game.Show("MainCamera"));

        // A new Session starts at MainMenu; the clicks and mouse move go through its menu, then
        // 200 frames and CutSceneLength × 60 frames reach Level_1, where a click starts play.
        // Mouse Y 1 at sensitivityY 15 tilts the camera to -15, reported as 345.
        game = new Session("click", "mouse 1 0", "click", "frames 200", $"frames {Levels.CutSceneLength * 60}", "click", "mouse 0 1");
        Assert.Contains("rotation (345.00, 0.00, 0.00)", game.Show("MainCamera"));
    }

    [Fact]
    public void FSwitchesTheFlashlightAndCTheArrowThatFacesTheCar()
    {
        // Level1 has already clicked past the start screen, so F acts at once.
        var game = Session.Level1("press F");
        Assert.True(Session.Find("PlayerFlashLight").light.enabled);
        Assert.Contains("sound PlayerFlashLight: FlashLight", game.Show());
        game.Run("press F");
        Assert.False(Session.Find("PlayerFlashLight").light.enabled);

        // C shows the arrow; the player then moves right for 60 frames and waits 120, so the arrow
        // must re-aim at the car from a new spot.
        game.Run("press C", "axis Horizontal 1", "frames 60", "axis Horizontal 0", "frames 120");
        var arrow = Session.Find("DirectionArrow").transform;
        Assert.True(arrow.renderer.enabled);
        var toCar = Session.Find("MainCar").transform.position - arrow.position;
        var angles = arrow.rotation.eulerAngles;
        // With the player to the right of the car, the offset's x is negative and Atan2 gives a
        // negative heading. Adding 360 maps it into the 0–360 range that eulerAngles reports. The
        // arrow turns only about y.
        Assert.Equal(360 + MathF.Atan2(toCar.x, toCar.z) * 180 / MathF.PI, angles.y, 0);
        Assert.Equal(0, angles.x);
        Assert.Equal(0, angles.z);
        game.Run("press C");
        Assert.False(arrow.renderer.enabled);
    }

    [Fact]
    public void TheRifleFiresEveryFifthOfASecondAndMarksWhatItMeets()
    {
        // Holding fire for one frame spends one round, 30 to 29, and lights the muzzle flash.
        var game = Session.Level1("hold mouse0", "frames 1");
        var shown = game.Show();
        Assert.Contains("text Bullets: 10/29", shown);
        Assert.Contains("sound L85A1: Shoot", shown);
        Assert.True(Session.Find("Firelight").light.enabled);
        // The first shot from the start point meets MainCar and leaves its mark at z 627.55;
        // NoeffectSurfacesAreNotMarked relies on the same hit.
        Assert.Equal(627.55f, Session.Find("BulletMark(Clone)").transform.position.z, 2);
        Assert.NotNull(Session.Find("Smoke(Clone)"));
        // With the button held for 60 frames in all, at a shot every 12 frames, 5 rounds are
        // fired: 30 down to 25.
        game.Run("frames 59");
        Assert.Contains("text Bullets: 10/25", game.Show());

        // An enemy that is shot loses Damage and, alive, plays its hit clip and sound.
        game.Run("release mouse0", "mouse 18 0", "frames 60");
        // Life 30 keeps the enemy alive after one hit so the hit reaction shows; the drop to 20 is
        // the rifle's damage of 10.
        Enemy.Life = 30;
        game.Run("click");
        Assert.Equal(20, Enemy.Life);
        Assert.Equal("hit", Enemy.DoThisAnimation);
        Assert.Contains("sound Enemy(Clone): HittedSound", game.Show());
    }

    [Fact]
    public void NoeffectSurfacesAreNotMarked()
    {
        var game = Session.Level1();
        // Tagging the car, which the first shot meets, as Noeffect still spends the round but
        // spawns neither mark nor smoke.
        Session.Find("MainCar").tag = "Noeffect";
        game.Run("click");
        Assert.Contains("text Bullets: 10/29", game.Show());
        Assert.Null(Session.Find("BulletMark(Clone)"));
        Assert.Null(Session.Find("Smoke(Clone)"));
    }

    [Fact]
    public void NothingFiresWithinFiveUnitsOfTheCar()
    {
        var game = Session.Level1();
        // This spot is within five units of the car. Holding fire spends nothing, and R finds a
        // full magazine, so the count stays 10/30.
        Session.Find("Player").transform.position = new Vector3(445, 0, 625.5f);
        game.Run("hold mouse0", "frames 30", "release mouse0", "press R");
        Assert.Contains("text Bullets: 10/30", game.Show());
        Assert.Null(Session.Find("Smoke(Clone)"));
    }

    [Fact]
    public void TheKnifeHitsOnlyWithinTwoUnits()
    {
        // 130 frames cover a whole switch: 60 to lower the rifle and 70 to raise the knife.
        var game = Session.Level1("press 1", "frames 130");
        Enemy.Life = 30;
        // At z 615.5 the click misses and Life stays 30. At 613.5, two units closer, the same
        // click takes 10. The 60 frames after the miss let the knife strike again.
        Enemy.transform.position = new Vector3(445, 0, 615.5f);
        game.Run("click", "frames 60");
        Assert.Equal(30, Enemy.Life);
        Enemy.transform.position = new Vector3(445, 0, 613.5f);
        game.Run("click");
        Assert.Equal(20, Enemy.Life);
        Assert.Contains("sound Knife: Shoot", game.Show());
    }

    [Fact]
    public void ThePistolFiresOnceAClick()
    {
        // Holding fire for 60 frames spends only one pistol round, 12 to 11; the next round needs
        // a new click.
        var game = Session.Level1("press 2", "frames 130", "hold mouse0", "frames 60", "release mouse0");
        Assert.Contains("text Bullets: 10/11", game.Show());
        game.Run("frames 60", "click");
        Assert.Contains("text Bullets: 10/10", game.Show());
    }

    [Fact]
    public void AnEmptyMagazineReloadsFromASpareOrDryFires()
    {
        var game = Session.Level1();
        // Index 3 is the rifle's slot. A click on an empty magazine takes a spare instead of
        // firing: 10 spares become 9 and the magazine refills to 30.
        Soldier.ListWeapponBullets[3] = 0;
        game.Run("click");
        Assert.Contains("text Bullets: 9/30", game.Show());

        // The 60 frames let that reload finish. With no spares left either, the click only plays
        // DryFire and the magazine stays 0.
        game.Run("frames 60");
        Soldier.ListWeapponBullets[3] = 0;
        Soldier.ListWeapponStore[3] = 0;
        game.Run("click");
        Assert.Contains("sound L85A1: DryFire", game.Show());
        Assert.Equal(0, Soldier.ListWeapponBullets[3]);
    }

    [Fact]
    public void ReloadingTakesASpareAndFillsTheMagazineLeavingTheScope()
    {
        // Firing while scoped for 60 frames leaves 25 rounds; the following 60 frames let the shot
        // cycle end before R.
        var game = Session.Level1("rclick", "hold mouse0", "frames 60", "release mouse0", "frames 60");
        Assert.Contains("text Bullets: 10/25", game.Show());
        game.Run("press R");
        var shown = game.Show();
        Assert.Contains("text Bullets: 9/30", shown);
        Assert.Contains("sound L85A1: Reload", shown);
        Assert.Contains("animation reload", game.Show("L85A1"));
        // Reloading also drops the scope and restores the field of view of 60.
        Assert.False(Session.Find("SniperScope").guiTexture.enabled);
        Assert.Equal(60, Session.Find("MainCamera").camera.fieldOfView);
    }

    [Fact]
    public void ReloadingNeedsAShortMagazineAndASpare()
    {
        // R with a full magazine starts no reload, so Movement stays stand.
        var game = Session.Level1("press R");
        Assert.Contains("text Bullets: 10/30", game.Show());
        Assert.Equal("stand", Soldier.Movement);

        // A short magazine with no spares reloads nothing either.
        Soldier.ListWeapponBullets[3] = 25;
        Soldier.ListWeapponStore[3] = 0;
        game.Run("press R");
        Assert.Equal(25, Soldier.ListWeapponBullets[3]);
        Assert.Equal("stand", Soldier.Movement);
    }

    [Fact]
    public void RightClickWithTheRifleTogglesTheScope()
    {
        // Scoping covers the screen with the scope, hides the cursor, halves the field of view to
        // 30, lowers both mouse sensitivities to 2 and lifts the rifle to local y 0.
        var game = Session.Level1("rclick");
        Assert.Contains("guiTexture enabled True texture SniperScope inset (0, 0, 1024, 768)", game.Show("SniperScope"));
        Assert.False(Session.Find("Cursor").guiTexture.enabled);
        Assert.Equal(30, Session.Find("MainCamera").camera.fieldOfView);
        Assert.Equal(2, Soldier.sensitivityX);
        Assert.Equal(2, Session.Script<MouseLook_menu>("MainCamera").sensitivityY);
        Assert.Equal(0, Session.Find("L85A1").transform.localPosition.y);
        Assert.Contains("sound L85A1: Zoom", game.Show());

        // A second right click restores the field of view of 60, sensitivities of 10 and 15, and
        // the rifle's -1.9 offset.
        game.Run("rclick");
        Assert.False(Session.Find("SniperScope").guiTexture.enabled);
        Assert.True(Session.Find("Cursor").guiTexture.enabled);
        Assert.Equal(60, Session.Find("MainCamera").camera.fieldOfView);
        Assert.Equal(10, Soldier.sensitivityX);
        Assert.Equal(15, Session.Script<MouseLook_menu>("MainCamera").sensitivityY);
        Assert.Equal(-1.9f, Session.Find("L85A1").transform.localPosition.y);
    }

    [Fact]
    public void OnlyTheRifleHasAScope()
    {
        // With the pistol raised, a right click leaves the scope off.
        var game = Session.Level1("press 2", "frames 130", "rclick");
        Assert.False(Session.Find("SniperScope").guiTexture.enabled);
        Assert.Equal(60, Session.Find("MainCamera").camera.fieldOfView);
    }

    [Fact]
    public void SwitchingLowersTheHeldModelThenRaisesTheNewOne()
    {
        // Pressing 2 lowers the rifle at once and moves the HUD to slot 2, with the pistol's 10
        // spares and 12 rounds.
        var game = Session.Level1("press 2");
        var shown = game.Show();
        Assert.Contains("sound L85A1: WeaponDown", shown);
        Assert.Contains("texture GUI_Item2: GUI_Item2_Down", shown);
        Assert.Contains("texture GUI_Item3: GUI_Item3_Up", shown);
        Assert.Contains("texture GUI_Weapon: GUI_Weapon_2", shown);
        Assert.Contains("text Bullets: 10/12", shown);
        Assert.Contains("animation down", game.Show("L85A1"));

        // After 60 frames the rifle model is gone and the pistol's is raising; CharPlayerName
        // names the model held.
        game.Run("frames 60");
        Assert.Null(Session.Find("L85A1"));
        Assert.Contains("animation up", game.Show("P22"));
        Assert.Contains("sound P22: WeaponUp", game.Show());
        Assert.Equal("P22", Soldier.CharPlayerName);

        // The knife shows no bullet count. The grenade slot shows its count of 3 and sets Damage
        // to 100.
        game.Run("frames 70", "press 1");
        shown = game.Show();
        Assert.DoesNotContain("text Bullets", shown);
        Assert.Contains("texture GUI_Item1: GUI_Item1_Down", shown);
        game.Run("frames 130", "press 4");
        Assert.Contains("text GrenadeNum: 3", game.Show());
        Assert.Equal(100, Soldier.Damage);
    }

    [Fact]
    public void QAndEWrapRoundTheSlotsSkippingGrenadesWhenNoneAreLeft()
    {
        // Pressing 3 while slot 3 is already held starts no switch, so Movement stays stand. Each
        // later key waits 130 frames for the previous switch to finish.
        var game = Session.Level1("press 3");
        var switcher = Session.Script<SwitchWeapons>("WeaponsHandel");
        Assert.Equal("stand", Soldier.Movement);
        // E steps up and wraps from 4 to 1; Q steps down and wraps from 1 to 4.
        game.Run("press E");
        Assert.Equal(4, switcher.Selected_Weapon);
        game.Run("frames 130", "press E");
        Assert.Equal(1, switcher.Selected_Weapon);
        game.Run("frames 130", "press Q");
        Assert.Equal(4, switcher.Selected_Weapon);

        // With no grenades, three presses of Q go 4, 3, 2, 1. The next Q skips 4 and lands on 3, E
        // from 3 skips 4 to 1, and pressing 4 leaves slot 3 held.
        Soldier.GrenadeCount = 0;
        game.Run("frames 130", "press Q", "frames 130", "press Q", "frames 130", "press Q");
        Assert.Equal(1, switcher.Selected_Weapon);
        game.Run("frames 130", "press Q");
        Assert.Equal(3, switcher.Selected_Weapon);
        game.Run("frames 130", "press E");
        Assert.Equal(1, switcher.Selected_Weapon);
        game.Run("frames 130", "press 3", "frames 130", "press 4");
        Assert.Equal(3, switcher.Selected_Weapon);
    }

    [Fact]
    public void SwitchingWhileScopedLeavesTheScope()
    {
        // Switching away while scoped drops the scope and restores the cursor, view and vertical
        // sensitivity.
        var game = Session.Level1("rclick", "press 1");
        Assert.False(Session.Find("SniperScope").guiTexture.enabled);
        Assert.True(Session.Find("Cursor").guiTexture.enabled);
        Assert.Equal(60, Session.Find("MainCamera").camera.fieldOfView);
        Assert.Equal(15, Session.Script<MouseLook_menu>("MainCamera").sensitivityY);
    }

    [Fact]
    public void AGrenadeIsThrownThenExplodesOnTheEnemiesNearIt()
    {
        // The enemy stands 7 units ahead of the start point at z 610. The grenade appears between
        // 16 and 18 frames after the click, moving at 12 units per second forward, and the count
        // drops from 3 to 2.
        var game = Session.Level1("press 4", "frames 130");
        Enemy.transform.position = new Vector3(445, 0, 617);
        game.Run("click", "frames 16");
        Assert.Null(Session.Find("ThrownGrenade(Clone)"));
        game.Run("frames 2");
        var grenade = Session.Find("ThrownGrenade(Clone)");
        Assert.Equal(12, grenade.rigidbody.velocity.z, 1);
        Assert.Contains("text GrenadeNum: 2", game.Show());
        // It reaches the ground within 30 frames and explodes within 60 more. That destroys the
        // grenade and leaves the enemy at -90. The explosion object is gone within 600 frames.
        game.Run("frames 30");
        Assert.Equal(0, grenade.transform.position.y);
        game.Run("frames 60");
        Assert.False(grenade);
        Assert.Equal(-90, Enemy.Life);
        Assert.NotNull(Session.Find("Explosion(Clone)"));
        game.Run("frames 600");
        Assert.Null(Session.Find("Explosion(Clone)"));
    }

    [Fact]
    public void AfterTheLastGrenadeTheRifleComesBack()
    {
        var game = Session.Level1("press 4", "frames 130");
        // Throwing the last grenade brings back the rifle in slot 3 within 20 frames, and pressing
        // 4 is then refused.
        Soldier.GrenadeCount = 1;
        game.Run("click", "frames 20");
        Assert.Equal("L85A1", Soldier.CharPlayerName);
        Assert.Equal(3, Session.Script<SwitchWeapons>("WeaponsHandel").Selected_Weapon);
        game.Run("frames 130", "press 4");
        Assert.Equal(3, Session.Script<SwitchWeapons>("WeaponsHandel").Selected_Weapon);
    }
}
