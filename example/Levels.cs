// The engine's part of the four levels, as code (no scene files): the objects that the scripts
// find or read, named as they name them, with their components, children and Inspector values.
// Art and sounds are blank placeholders with names.
using System;
using UnityEngine;

/// <summary>
/// Builds each level's objects when Engine.Load calls the host's builder. Engine.Load first removes
/// the old objects, timers and coroutines, so anything made or invoked here belongs to the new
/// level.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Seconds until a cutscene's timed calls fire; the music is made 60 s longer (68 s), so it is
    /// still playing when they do.
    /// </summary>
    public const float CutSceneLength = 8;

    public static readonly string[] Names = { "MainMenu", "CutScene_1", "Level_1", "CutScene_2" };

    public static void Build(string level)
    {
        // A name matched by no branch builds nothing and leaves an empty level.
        if (level == "MainMenu") MainMenu();
        else if (level == "CutScene_1") CutScene(true);
        else if (level == "Level_1") Level1();
        else if (level == "CutScene_2") CutScene(false);
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition, so the position is relative to the parent; with
        // no parent it is the world position, the origin by default.
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    static Texture2D Art(string name) => new Texture2D(name);

    static AudioSource Sound(GameObject go, string clip, float length = 1)
    {
        // On an object that already has an AudioSource, the clip is replaced rather than a second
        // source added. The clip lasts length seconds (1 by default), and nothing plays until Play
        // is called.
        var source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }

    // Fills each empty texture and clip field of a script or settings block with a placeholder
    // named after the field.
    static T Fill<T>(T holder)
    {
        // Only public fields are seen, and a field already set keeps its value, so a script's
        // fields may be wired before or after this call. It works on any object, not only
        // components, which is how nested settings blocks such as GUIWeaponsTextures get filled.
        foreach (var field in holder.GetType().GetFields())
        {
            if (field.FieldType == typeof(Texture2D) && field.GetValue(holder) == null) field.SetValue(holder, Art(field.Name));
            if (field.FieldType == typeof(AudioClip) && field.GetValue(holder) == null) field.SetValue(holder, new AudioClip(field.Name, 1));
        }
        return holder;
    }

    static GUITexture Gui(string name, bool enabled, Transform parent = null, float alpha = 0.5f)
    {
        // The placeholder texture shares the object's name, and the gray color's alpha is 0.5
        // unless a caller passes another value, such as 1 or 0 for Blackscreen.
        var texture = Make(name, parent).AddComponent<GUITexture>();
        texture.enabled = enabled;
        texture.texture = Art(name);
        texture.color = new Color(0.5f, 0.5f, 0.5f, alpha);
        texture.transform.localScale = new Vector3(0, 0, 1);
        return texture;
    }

    static GUIText Text(string name, string text, bool enabled)
    {
        var label = Make(name).AddComponent<GUIText>();
        label.text = text;
        label.enabled = enabled;
        return label;
    }

    /// <summary>
    /// Left inactive, so the engine neither awakes nor updates its scripts; it only serves as a
    /// field value for other scripts.
    /// </summary>
    static Transform Prefab(string name)
    {
        var go = Make(name);
        go.AddComponent<DestroyUrSelf>();
        go.SetActive(false);
        return go.transform;
    }

    static void MainMenu()
    {
        var camera = Make("MenuCamera", null, new Vector3(0, 1, 0));
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var gun = Make("Gun", camera.transform, new Vector3(0.3f, -0.3f, 0.5f)).AddComponent<Animation>();
        var select = Fill(camera.AddComponent<ItemSelect>());
        select.Character = gun;
        select.Smoke = Prefab("Smoke");
        camera.AddComponent<MouseLook_menu>().axes = RotationAxes.MouseXAndY;
        // About, Controls and StartGame stand 10 units ahead, 15 degrees apart.
        var names = new[] { "About", "Controls", "StartGame" };
        for (int i = 0; i < names.Length; i++)
        {
            // i = 0, 1, 2 gives -15, 0 and 15 degrees, so About stands near (-2.59, 1, 9.66),
            // Controls at (0, 1, 10) and StartGame near (2.59, 1, 9.66).
            float yaw = (i - 1) * 15 * MathF.PI / 180;
            var character = Make(names[i], null, new Vector3(10 * MathF.Sin(yaw), 1, 10 * MathF.Cos(yaw)));
            character.tag = "enemy";
            character.AddComponent<Animation>();
            // CharacterController is a Collider, a sphere of radius 0.5, so the physics raycast
            // can find these three.
            character.AddComponent<CharacterController>();
            character.AddComponent<SkeltonChr>();
        }
        Gui("ScreenA", true).transform.position = new Vector3(0, -1, 0);
        var back = Gui("BackBtn", false);
        back.gameObject.AddComponent<BackBtn>();
        Sound(back.gameObject, "BackBtn");
        Gui("Mouse", false).gameObject.AddComponent<CursorFollow>();
        // Alpha 1 makes the black screen fully opaque at the start.
        Gui("Blackscreen", true, null, 1);
        Text("FireToStart", "Fire to start", true);
    }

    // The cutscene clip's events are the engine's part: they are invoked here.
    static void CutScene(bool first)
    {
        var cut = Make(first ? "CutScene_1" : "CutScene_2");
        Gui("Blackscreen", true, null, 1);
        // The music object is not a child of the cutscene object, and the music starts before the
        // first frame.
        var music = Sound(Make(first ? "CutScene_1Music" : "CutScene_2Music"), "Music", CutSceneLength + 60);
        music.Play();
        var car = Make("Car", cut.transform).transform;
        var camera1 = Make("Camera_1", cut.transform).AddComponent<Camera>();
        if (first)
        {
            var script = Fill(cut.AddComponent<Cutscene1>());
            script.Camera_1 = camera1;
            script.Camera_2 = Make("Camera_2", cut.transform).AddComponent<Camera>();
            script.Car = car;
            // These calls run inside Engine.Load after it clears the timers, so they carry into
            // the level: StartCutScene with no delay, then HideGUI and StartGame after 8 s.
            script.Invoke("StartCutScene", 0);
            script.Invoke("HideGUI", CutSceneLength);
            script.Invoke("StartGame", CutSceneLength);
        }
        else
        {
            var script = Fill(cut.AddComponent<Cutscene2>());
            script.Camera_1 = camera1;
            script.Car = car;
            // The second cutscene has no Camera_2; it only returns to the menu after the same 8 s.
            script.Invoke("GoToMainMenu", CutSceneLength);
        }
    }

    static readonly string[] Parts = { "Wheel", "Engine", "Door", "Battery", "Hood", "Mirror" };

    /// <summary>
    /// Each entry matches the part at the same index in Parts. The six spots lie 25 units east or
    /// west of the player's x = 445, at z 585, 610 or 635, so Wheel sits at (470, 0, 610).
    /// </summary>
    static readonly Vector3[] PartPositions =
    {
        new Vector3(470, 0, 610), new Vector3(420, 0, 610), new Vector3(470, 0, 635),
        new Vector3(420, 0, 635), new Vector3(470, 0, 585), new Vector3(420, 0, 585),
    };

    static void Level1()
    {
        var smoke = Prefab("Smoke");
        var bulletMark = Prefab("BulletMark");
        var grenade = Make("ThrownGrenade");
        grenade.AddComponent<Rigidbody>();
        grenade.AddComponent<GrenadeExplosion>().Explosion = Prefab("Explosion");
        // The grenade is kept inactive as a template, so the engine does not move its Rigidbody.
        grenade.SetActive(false);
        var enemy = Make("Enemy");
        enemy.tag = "enemy";
        // The intro clip lasts 2 s; every other clip keeps the 1 s default.
        enemy.AddComponent<Animation>()["intro"].length = 2;
        var enemies = Fill(enemy.AddComponent<Enemies>());
        // The collider sphere is twice the 0.5 default.
        enemy.GetComponent<CharacterController>().radius = 1;
        // The clip names given here are the ones the Animation will play; Hited is given "hit".
        var moves = enemies.CharacterAnimations;
        (moves.Intro, moves.Stand, moves.Idle, moves.Walk, moves.Run, moves.Attack, moves.Hited, moves.Die) =
            ("intro", "stand", "idle", "walk", "run", "attack", "hit", "die");
        Sound(Make("objSkeleton", enemy.transform), "Voice");
        // Left inactive as the template that the parts' EnemyCreate field points at and that the
        // clone below copies.
        enemy.SetActive(false);

        var root = Make("PlayerRoot");
        Gui("SniperScope", false, root.transform);
        Gui("Cursor", true, root.transform);
        // The player stands at (445, 0, 610), among the six parts and 20 units south of MainCar.
        var player = Make("Player", root.transform, new Vector3(445, 0, 610));
        var controller = player.AddComponent<CharacterController>();
        controller.height = 2.3f;
        controller.center = new Vector3(0, 1.02f, 0.12f);
        var camera = Make("MainCamera", player.transform, new Vector3(0, 0.5f, 0));
        camera.AddComponent<Camera>();
        Sound(camera, "Music", 600);
        // The camera sits 0.5 above the player and turns only on MouseY, while the menu camera
        // uses MouseXAndY.
        camera.AddComponent<MouseLook_menu>().axes = RotationAxes.MouseY;
        var flashLight = Make("PlayerFlashLight", camera.transform);
        flashLight.AddComponent<Light>().enabled = false;
        Sound(flashLight, "FlashLight");
        Make("ShootPointer", camera.transform, new Vector3(0, 0, 1));
        var handel = Make("WeaponsHandel", camera.transform);
        Sound(handel, "Footsteps");
        foreach (var name in new[] { "Knife", "P22", "L85A1", "Grenade" })
        {
            // Each weapon model hangs 1.9 below and 0.5 ahead of the handle, with its own
            // Animation and its sound fields filled by field name.
            var model = Make(name, handel.transform, new Vector3(0, -1.9f, 0.5f));
            model.AddComponent<Animation>();
            Fill(model.AddComponent<WeaponsSounds>());
        }
        var arrow = Make("DirectionArrow", player.transform, new Vector3(0, 1.5f, 1));
        arrow.AddComponent<Renderer>().enabled = false;
        arrow.AddComponent<CarPosition>();
        var soldier = player.AddComponent<Soilder_1Movments>();
        soldier.WeaponsHandel = handel.transform;
        soldier.Grenade = grenade.transform;
        soldier.DirectionArrow = arrow.transform;
        soldier.Smoke = smoke;
        soldier.BulletSight = bulletMark;
        player.AddComponent<CheckPoint>();
        var switcher = handel.AddComponent<SwitchWeapons>();
        switcher.MainPlayerObject = root.transform;
        switcher.PlayerControler = player.transform;
        // This is a settings block, not a component, filled the same way as scripts.
        Fill(switcher.GUIWeaponsTextures);
        var items = switcher.GUIWeaponsItems;
        (items.GUI_Item1, items.GUI_Item2, items.GUI_Item3, items.GUI_Item4, items.GUI_Weapon) =
            (Gui("GUI_Item1", true).gameObject, Gui("GUI_Item2", true).gameObject, Gui("GUI_Item3", true).gameObject,
             Gui("GUI_Item4", true).gameObject, Gui("GUI_Weapon", true).gameObject);
        Make("Firelight").AddComponent<Light>().enabled = false;

        var car = Make("MainCar", null, new Vector3(445, 0, 630));
        // The car's collider sphere has radius 2.5, five times the default.
        car.AddComponent<Collider>().radius = 2.5f;
        car.AddComponent<Renderer>();
        car.AddComponent<CarItems>();
        // Each part gives three objects: a visible child of the car, a hidden _real child, and a
        // loose world copy tagged parts. So two active objects share each part name.
        for (int i = 0; i < Parts.Length; i++)
        {
            Make(Parts[i], car.transform).AddComponent<Renderer>();
            Make(Parts[i] + "_real", car.transform).AddComponent<Renderer>().enabled = false;
            var part = Make(Parts[i], null, PartPositions[i]);
            part.tag = "parts";
            // Loose parts are gray (red 0.6), which show reports; other renderers keep the white
            // default.
            part.AddComponent<Renderer>().material.color = new Color(0.6f, 0.6f, 0.6f, 1);
            var carItems = part.AddComponent<CarItems>();
            // Every loose part points at the inactive enemy template and gets an icon named after
            // it, such as WheelIcon.
            carItems.EnemyCreate = enemy.transform;
            carItems.Icon = Art(Parts[i] + "Icon");
        }
        // One enemy is cloned at (445, 0, 575), 35 units south of the player, under a parent named
        // Enimes.
        var spawned = (Transform)UnityEngine.Object.Instantiate(enemy.transform, new Vector3(445, 0, 575), Quaternion.identity);
        spawned.parent = Make("Enimes").transform;

        // In this level Blackscreen starts disabled and fully transparent, unlike in the menu and
        // cutscenes.
        Gui("Blackscreen", false, null, 0);
        Gui("DescToStartGame", true);
        Gui("Blood_Screen", false);
        // The carry slot starts with no texture, which show prints as none.
        Gui("GUI_CarryObject", true).texture = null;
        Gui("BackMessageText", false);
        Gui("GUI_ConfirmExit", false);
        Gui("GUI_ConfirmMainMenu", false);
        Gui("Mouse", false).gameObject.AddComponent<CursorFollow>();
        Text("Bullets", string.Empty, false);
        Text("GrenadeNum", string.Empty, false);
        Text("Player_Health", "100", true);
        // The count starts at 0 of the 6 entries in Parts.
        Text("PartsCount", "0/6", true);
        Text("GUICheckpoint", "Checkpoint", false);
        Text("MessageL1", "You found a part of the car.", false);
        Text("MessageL2", "Take it back to the car.", false);
        Sound(Make("CarryObject_On"), "CarryObject_On");
        Sound(Make("CarryObject_Off"), "CarryObject_Off");

        // The pause and confirm buttons; MenuItem.Start names them after their flag.
        var flags = new Action<Button_Function>[]
        {
            f => f.Resume = true, f => f.GoToMainMenu = true, f => f.Exit = true, f => f.Load = true,
            f => f.ConfirmExitYes = true, f => f.ConfirmExitNo = true, f => f.ConfirmMainMenuYes = true, f => f.ConfirmMainMenuNo = true,
        };
        // Eight buttons, each with one flag set on its MenuItem's ButtonsFunctions.
        for (int i = 0; i < flags.Length; i++)
        {
            var button = Gui("Button", false);
            // Stacked 0.05 apart: the first at y 0.6, the eighth at 0.25.
            button.transform.position = new Vector3(0.5f, 0.6f - i * 0.05f, 0);
            var menuItem = button.gameObject.AddComponent<MenuItem>();
            flags[i](menuItem.ButtonsFunctions);
            // Only the first button, Resume, gets the color change (1, 0.8, 0.2) and filled
            // textures and sounds; only GoToMainMenu scales and only Exit changes position.
            if (i == 0)
            {
                (menuItem.ChangeColors.Change, menuItem.ChangeColors.R, menuItem.ChangeColors.G, menuItem.ChangeColors.B) = (true, 1, 0.8f, 0.2f);
                Fill(menuItem.ButtonTexture);
                Fill(menuItem.ButtonSounds);
            }
            menuItem.ScaleButton.Scale = i == 1;
            menuItem.ButtonPosition.ChangePosition = i == 2;
        }
    }
}
