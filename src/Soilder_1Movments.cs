/*
 * Runs the player in a Unity first-person shooter. Each frame it reads mouse and keyboard, moves a
 * CharacterController, fires, reloads and throws grenades, and picks the weapon animation through
 * the Movement string. Per-weapon data sits in parallel UnityScript arrays indexed by weapon slot
 * 1 to 4, and public static fields (Life, Hitting, StopGame, HideMessage) hold the player state.
 * Awake fills the arrays and stretches the full-screen GUI textures. Play begins when the player
 * left-clicks the start overlay, which calls StartWeapon(3). From then on Update sends input to
 * Shooting, Reloading and Moving while Life is above 0, and after death hands each frame to
 * DieProgress.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Soilder_1Movments : MonoBehaviour
{
    /// <summary>
    /// Parent of the weapon models, each child named after an entry of ListWeapponNemes. It also
    /// carries the SwitchWeapons component whose Selected_Weapon is the slot index used by
    /// Reloading and the R key.
    /// </summary>
    public Transform WeaponsHandel;

    public Transform Grenade;

    /// <summary>
    /// ThrowGrenade lowers this by one per throw; at 0 or below it switches back to slot 3.
    /// </summary>
    public int GrenadeCount = 3;

    /// <summary>
    /// The C key toggles this arrow's renderer.
    /// </summary>
    public Transform DirectionArrow;

    /// <summary>
    /// Spawned at a raycast hit point, turned so that its up axis follows the surface normal.
    /// </summary>
    public Transform Smoke;

    /// <summary>
    /// Spawned together with Smoke on surfaces that are neither tagged "enemy" nor "Noeffect".
    /// </summary>
    public Transform BulletSight;

    public Transform SoilderBlood;

    /// <summary>
    /// Moving overwrites this with 12 or 8 on grounded frames, but only after it has scaled
    /// moveDirection. The first grounded frame uses the inspector value, and every later frame uses
    /// the value chosen by the previous frame's Shift state.
    /// </summary>
    public float speed = 6;

    /// <summary>
    /// Upward velocity set when Jump is pressed while grounded; gravity then pulls it down by 20
    /// units per second, each second.
    /// </summary>
    public float jumpSpeed = 20;

    public float gravity = 20;

    /// <summary>
    /// Both the action state and the animation clip name; Update plays this clip on the active
    /// weapon, and comparisons against Shoot, Reload, WeaponUp and WeaponDown block other input.
    /// </summary>
    public string Movement = "stand";

    public bool StopMovement;

    /// <summary>
    /// Slot index to weapon child name; Awake fills slots 1 to 4 and leaves slot 0 unset.
    /// </summary>
    public UnityScript.Lang.Array ListWeapponNemes = new UnityScript.Lang.Array();

    /// <summary>
    /// StartWeapon copies the selected slot's value into Damage.
    /// </summary>
    public UnityScript.Lang.Array ListWeapponDamage = new UnityScript.Lang.Array();

    /// <summary>
    /// Rounds left in the current magazine for slots 2 and 3. Each shot takes one, and Reloading
    /// refills it from ListWeapponBulletsOrginal.
    /// </summary>
    public UnityScript.Lang.Array ListWeapponBullets = new UnityScript.Lang.Array();

    /// <summary>
    /// Spare magazines per slot; Reloading uses one up, and the HUD shows "store/bullets".
    /// </summary>
    public UnityScript.Lang.Array ListWeapponStore = new UnityScript.Lang.Array();

    /// <summary>
    /// Name of the active weapon child, set by StartWeapon and used in every Find on WeaponsHandel.
    /// </summary>
    public string CharPlayerName = string.Empty;

    /// <summary>
    /// Subtracted from an enemy's Life on each knife or bullet hit.
    /// </summary>
    public int Damage = 15;

    public int HeadDamage = 100;

    /// <summary>
    /// Full magazine size per slot, used both as the reload target and as the limit that makes a
    /// reload pointless.
    /// </summary>
    public UnityScript.Lang.Array ListWeapponBulletsOrginal = new UnityScript.Lang.Array();

    public UnityScript.Lang.Array ListWeapponStoreOrginal = new UnityScript.Lang.Array();

    public int GrenadeCountOrginal = 3;

    /// <summary>
    /// Multiplier on Mouse X for body turning: 10 normally, 2 while the scope is up.
    /// </summary>
    public int sensitivityX = 10;

    [System.NonSerialized]
    public static bool StopGame = true;

    [System.NonSerialized]
    public static bool Hitting;

    [System.NonSerialized]
    public static int Life = 100;

    [System.NonSerialized]
    public static bool HideMessage;

    [System.NonSerialized]
    public static string PartName = string.Empty;

    [System.NonSerialized]
    public static int PartsCount;

    /// <summary>
    /// Kept between frames so vertical speed builds up while airborne; the horizontal part is
    /// recomputed only on grounded frames.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;

    private Camera HeadCamera;

    private Transform RightHand;

    private Transform LeftHand;

    private Transform Head;

    /// <summary>
    /// These strings are animation clip names and also keys passed to WeaponsSounds.AudioPlay.
    /// </summary>
    public string Stand = "stand";

    public string Run = "run";

    public string Walk = "walk";

    public string Shoot = "shoot";

    public string Jump = string.Empty;

    public string Reload = "reload";

    public string WeaponUp = "up";

    public string WeaponDown = "down";

    public string Hited = "hit";

    public string Died = "die";

    /// <summary>
    /// Latch so that the death setup in Update runs once, after which DieProgress runs every frame.
    /// </summary>
    public bool ImDied;

    private string WeaponAnimation = string.Empty;

    /// <summary>
    /// Death step machine: 1 fades and sinks the body, 2 shows the menu buttons once, 3 does
    /// nothing.
    /// </summary>
    private int Die_Steps = 1;

    /// <summary>
    /// Time before which the next rifle shot is refused, giving a 0.2 s gap between shots.
    /// </summary>
    private float FireRate;

    /// <summary>
    /// Same 0.2 s gate for knife strikes.
    /// </summary>
    private float KnifeRate;

    public int TimeThrowBack;

    public int SpeedFrontOrBack;

    public Vector3 Direction;

    /// <summary>
    /// Guard for GotHit: false means the next call plays the hit effect, true means later calls
    /// only wait for the hit animation to end.
    /// </summary>
    private bool RePlaySound;

    private float PlayerY;

    private float HeightOFController = 2f;

    public virtual void Awake()
    {
        // The statics outlive a level, so a new game starts from the first game's values.
        Soilder_1Movments.Life = 100;
        Soilder_1Movments.PartsCount = 0;
        Soilder_1Movments.PartName = string.Empty;
        Soilder_1Movments.StopGame = true;
        Soilder_1Movments.Hitting = false;
        // Slot layout: 1 knife, 2 P22, 3 L85A1, 4 grenade. Only slots 2 and 3 get bullet and store
        // entries, so only they can be reloaded.
        ListWeapponNemes[1] = "Knife";
        ListWeapponDamage[1] = 10;
        ListWeapponNemes[2] = "P22";
        ListWeapponDamage[2] = 10;
        ListWeapponBullets[2] = 12;
        ListWeapponStore[2] = 10;
        // The full-magazine values are copied after the counts are set, so reloads refill to 12
        // for the P22 and 30 for the L85A1.
        ListWeapponBulletsOrginal[2] = ListWeapponBullets[2];
        ListWeapponStoreOrginal[2] = ListWeapponStore[2];
        ListWeapponNemes[3] = "L85A1";
        ListWeapponDamage[3] = 10;
        ListWeapponBullets[3] = 30;
        ListWeapponStore[3] = 10;
        ListWeapponBulletsOrginal[3] = ListWeapponBullets[3];
        ListWeapponStoreOrginal[3] = ListWeapponStore[3];
        ListWeapponNemes[4] = "Grenade";
        ListWeapponDamage[4] = 100;
        this.GrenadeCount = 3;
        this.GrenadeCountOrginal = this.GrenadeCount;
        // pixelInset is a struct, so each change reads a copy, edits one field and writes it back;
        // Blackscreen and DescToStartGame are stretched to the screen size.
        int screenWidth;
        int screenHeight;
        Rect pixelInset;
        screenWidth = Screen.width;
        pixelInset = GameObject.Find("Blackscreen").guiTexture.pixelInset;
        pixelInset.width = screenWidth;
        GameObject.Find("Blackscreen").guiTexture.pixelInset = pixelInset;
        screenHeight = Screen.height;
        pixelInset = GameObject.Find("Blackscreen").guiTexture.pixelInset;
        pixelInset.height = screenHeight;
        GameObject.Find("Blackscreen").guiTexture.pixelInset = pixelInset;
        screenWidth = Screen.width;
        pixelInset = GameObject.Find("DescToStartGame").guiTexture.pixelInset;
        pixelInset.width = screenWidth;
        GameObject.Find("DescToStartGame").guiTexture.pixelInset = pixelInset;
        screenHeight = Screen.height;
        pixelInset = GameObject.Find("DescToStartGame").guiTexture.pixelInset;
        pixelInset.height = screenHeight;
        GameObject.Find("DescToStartGame").guiTexture.pixelInset = pixelInset;
        // Outside the main menu the blood overlay also gets full-screen size, and the start
        // overlay is switched on so play waits for a click.
        if (Application.loadedLevelName != "MainMenu")
        {
            screenWidth = Screen.width;
            pixelInset = GameObject.Find("Blood_Screen").guiTexture.pixelInset;
            pixelInset.width = screenWidth;
            GameObject.Find("Blood_Screen").guiTexture.pixelInset = pixelInset;
            screenHeight = Screen.height;
            pixelInset = GameObject.Find("Blood_Screen").guiTexture.pixelInset;
            pixelInset.height = screenHeight;
            GameObject.Find("Blood_Screen").guiTexture.pixelInset = pixelInset;
            // The inset is shifted by half the screen, which centres the texture on its position;
            // at 1280x720 the inset becomes (-640, -360, 1280, 720).
            int offsetX = Screen.width / 2 * -1;
            pixelInset = GameObject.Find("Blood_Screen").guiTexture.pixelInset;
            pixelInset.x = offsetX;
            GameObject.Find("Blood_Screen").guiTexture.pixelInset = pixelInset;
            int offsetY = Screen.height / 2 * -1;
            pixelInset = GameObject.Find("Blood_Screen").guiTexture.pixelInset;
            pixelInset.y = offsetY;
            GameObject.Find("Blood_Screen").guiTexture.pixelInset = pixelInset;
            GameObject.Find("DescToStartGame").guiTexture.enabled = true;
        }
        // The cursor is locked and hidden from the start; DieProgress frees it again.
        Screen.lockCursor = true;
        Screen.showCursor = false;
    }

    public virtual void Update()
    {
        // Falling below y = -100 counts as death.
        if (!(this.transform.position.y >= -100))
        {
            Soilder_1Movments.Life = 0;
        }
        if (Soilder_1Movments.HideMessage)
        {
            this.Invoke("HideMessageText", 2f);
            Soilder_1Movments.HideMessage = false;
        }
        // Can fire only while the start overlay is shown. It hides the overlay, starts play,
        // equips the rifle and starts the camera's audio.
        if (Input.GetMouseButtonUp(0) && GameObject.Find("DescToStartGame").guiTexture.enabled)
        {
            GameObject.Find("DescToStartGame").guiTexture.enabled = false;
            Screen.lockCursor = true;
            Soilder_1Movments.StopGame = false;
            this.StartWeapon(3);
            this.transform.Find("MainCamera").audio.Play();
        }
        // Gameplay input runs only outside the menu level, after the start click and while Life is
        // positive.
        if (Application.loadedLevelName != "MainMenu" && (!Soilder_1Movments.StopGame && Soilder_1Movments.Life > 0))
        {
            if (Input.GetKeyUp(KeyCode.F))
            {
                if (this.transform.Find("MainCamera").Find("PlayerFlashLight").light.enabled)
                {
                    this.transform.Find("MainCamera").Find("PlayerFlashLight").light.enabled = false;
                }
                else
                {
                    this.transform.Find("MainCamera").Find("PlayerFlashLight").light.enabled = true;
                }
                this.transform.Find("MainCamera").Find("PlayerFlashLight").audio.Play();
            }
            if (Input.GetKeyUp(KeyCode.C))
            {
                if (this.DirectionArrow.renderer.enabled)
                {
                    this.DirectionArrow.renderer.enabled = false;
                }
                else
                {
                    this.DirectionArrow.renderer.enabled = true;
                }
            }
            // When the weapon's animation finishes, the state falls back to Stand. This is how
            // Shoot, Reload, WeaponUp and Hited end.
            if (!this.WeaponsHandel.Find(CharPlayerName).animation.isPlaying)
            {
                this.Movement = Stand;
            }
            // The muzzle light that StartFire turns on stays lit only while the state is Shoot.
            if (this.Movement != Shoot && GameObject.Find("Firelight").light.enabled)
            {
                GameObject.Find("Firelight").light.enabled = false;
            }
            // Firing and the R key work only more than 5 units from MainCar, and not while being
            // hit, switching weapons or reloading.
            if (Vector3.Distance(this.transform.position, GameObject.Find("MainCar").transform.position) > 5 && (!Soilder_1Movments.Hitting && this.Movement != WeaponUp && (this.Movement != WeaponDown && this.Movement != Reload)))
            {
                this.Shooting();
                if (Input.GetKeyDown(KeyCode.R))
                {
                    // R reloads only slots 2 and 3 with a spare magazine left; Reloading also
                    // checks that the magazine is not already full.
                    if (((SwitchWeapons)WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon == 2 || ((SwitchWeapons)WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon == 3)
                    {
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.ListWeapponStore[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon], 0)))
                        {
                            this.Reloading();
                        }
                    }
                }
            }
            // Movement keeps running even when firing is blocked.
            this.Moving();
        }
        else if (Soilder_1Movments.Life <= 0 && !this.ImDied)
        {
            this.ImDied = true;
            GameObject.Find("Blackscreen").guiTexture.enabled = true;
            Color blackColor = GameObject.Find("Blackscreen").guiTexture.color;
            blackColor.a = 0;
            GameObject.Find("Blackscreen").guiTexture.color = blackColor;
            this.Die_Steps = 1;
            this.transform.Find("MainCamera").audio.Stop();
            this.sensitivityX = 10;
            ((MouseLook_menu)this.transform.Find("MainCamera").GetComponent(typeof(MouseLook_menu))).sensitivityY = 15;
            this.transform.parent.Find("SniperScope").guiTexture.enabled = false;
            GameObject.Find("Cursor").guiTexture.enabled = true;
            Vector3 weaponPosition = this.WeaponsHandel.transform.Find(CharPlayerName).localPosition;
            weaponPosition.y = -1.9f;
            this.WeaponsHandel.transform.Find(CharPlayerName).localPosition = weaponPosition;
            this.transform.Find("MainCamera").camera.fieldOfView = 60;
        }
        // DieProgress runs on every later frame, whatever StopGame holds.
        if (this.ImDied)
        {
            this.DieProgress();
        }
        if (Soilder_1Movments.Hitting)
        {
            // A new coroutine starts each frame while Hitting is true; RePlaySound decides whether
            // it plays the effect or checks for the animation's end.
            this.StartCoroutine_Auto(this.GotHit());
        }
        // Keeps the clip named by Movement playing on the active weapon. The first test skips this
        // while no weapon child matches CharPlayerName.
        if (this.WeaponsHandel.transform.Find(this.CharPlayerName) && !this.WeaponsHandel.transform.Find(CharPlayerName).animation.IsPlaying(this.Movement))
        {
            this.WeaponsHandel.transform.Find(CharPlayerName).animation.Play(Movement);
        }
    }

    public virtual void DieProgress()
    {
        int childIndex;
        // Each frame of step 1 raises the black screen's alpha by 0.005 up to 0.5 (about 100
        // frames from 0) and shrinks the controller by 0.03 down to 0.5. From a height of 2 that
        // takes 50 frames; the step ends when both limits are reached.
        if (this.Die_Steps == 1)
        {
            if (!(GameObject.Find("Blackscreen").guiTexture.color.a >= 0.5f))
            {
                float alpha = GameObject.Find("Blackscreen").guiTexture.color.a + 0.005f;
                Color blackColor = GameObject.Find("Blackscreen").guiTexture.color;
                blackColor.a = alpha;
                GameObject.Find("Blackscreen").guiTexture.color = blackColor;
            }
            // Runs once: switches to the die clip and raises the controller centre to 1.8.
            if (this.Movement != Died)
            {
                this.Movement = Died;
                ((CharacterController)this.transform.GetComponent(typeof(CharacterController)))
                .center = new Vector3(0, 1.8f, 0);
            }
            if (((CharacterController)this.transform.GetComponent(typeof(CharacterController)))
            .height > 0.5f)
            {
                ((CharacterController)this.transform.GetComponent(typeof(CharacterController)))
                .height = ((CharacterController)this.transform.GetComponent(typeof(CharacterController))).height - 0.03f;
            }
            if (!(((CharacterController)this.transform.GetComponent(typeof(CharacterController)))
            .height > 0.5f))
            {
                if (GameObject.Find("Blackscreen").guiTexture.color.a >= 0.5f)
                {
                    this.Die_Steps = 2;
                }
            }
            // Gravity keeps acting so the shrinking body settles onto the ground.
            this.moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
            ((CharacterController)this.transform.GetComponent(typeof(CharacterController)))
            .Move(moveDirection * Time.deltaTime);
        }
        else if (this.Die_Steps == 2)
        {
            // Step 2 runs once: shows the load and main-menu buttons, frees the cursor and removes
            // every enemy under "Enimes".
            GameObject.Find("LoadGame").guiTexture.enabled = true;
            GameObject.Find("GoToMainMenu").guiTexture.enabled = true;
            Screen.lockCursor = false;
            Screen.showCursor = true;
            this.Die_Steps = 3;
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay fixed while this loop runs.
            for (childIndex = 0; childIndex <= GameObject.Find("Enimes").transform.childCount - 1; childIndex++)
            {
                UnityEngine.Object.Destroy(GameObject.Find("Enimes").transform.GetChild(childIndex).gameObject);
            }
        }
    }

    public virtual void HideMessageText()
    {
        // Hides the message background and both text lines.
        GameObject.Find("BackMessageText").guiTexture.enabled = false;
        GameObject.Find("MessageL1").guiText.enabled = false;
        GameObject.Find("MessageL2").guiText.enabled = false;
    }

    public virtual void Shooting()
    {
        // Releasing the right button toggles the scope, but only while the L85A1 is held.
        if (Input.GetMouseButtonUp(1) && RuntimeServices.EqualityOperator(this.CharPlayerName, ListWeapponNemes[3]))
        {
            Rect scopeInset;
            Vector3 weaponPosition;
            if (!this.transform.parent.Find("SniperScope").guiTexture.enabled)
            {
                // Scoped view: sensitivity 2 on both axes, full-screen scope texture, crosshair
                // hidden, weapon raised to y 0 and field of view 30. The other branch restores
                // 10/15, y -1.9 and 60.
                this.sensitivityX = 2;
                ((MouseLook_menu)this.transform.Find("MainCamera").GetComponent(typeof(MouseLook_menu))).sensitivityY = 2;
                ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds))).AudioPlay("zoom");
                int screenWidth = Screen.width;
                scopeInset = this.transform.parent.transform.Find("SniperScope").guiTexture.pixelInset;
                scopeInset.width = screenWidth;
                this.transform.parent.transform.Find("SniperScope").guiTexture.pixelInset = scopeInset;
                int screenHeight = Screen.height;
                scopeInset = this.transform.parent.transform.Find("SniperScope").guiTexture.pixelInset;
                scopeInset.height = screenHeight;
                this.transform.parent.transform.Find("SniperScope").guiTexture.pixelInset = scopeInset;
                this.transform.parent.transform.Find("SniperScope").guiTexture.enabled = true;
                GameObject.Find("Cursor").guiTexture.enabled = false;
                weaponPosition = this.WeaponsHandel.transform.Find(CharPlayerName).localPosition;
                weaponPosition.y = 0;
                this.WeaponsHandel.transform.Find(CharPlayerName).localPosition = weaponPosition;
                this.transform.Find("MainCamera").camera.fieldOfView = 30;
            }
            else
            {
                this.sensitivityX = 10;
                ((MouseLook_menu)this.transform.Find("MainCamera").GetComponent(typeof(MouseLook_menu))).sensitivityY = 15;
                this.transform.parent.Find("SniperScope").guiTexture.enabled = false;
                GameObject.Find("Cursor").guiTexture.enabled = true;
                weaponPosition = this.WeaponsHandel.transform.Find(CharPlayerName).localPosition;
                weaponPosition.y = -1.9f;
                this.WeaponsHandel.transform.Find(CharPlayerName).localPosition = weaponPosition;
                this.transform.Find("MainCamera").camera.fieldOfView = 60;
            }
        }
        // The weapon branches form one else-if chain, so at most one acts per frame. The knife
        // works while the button is held, strikes at most once every 0.2 s, and only when not
        // already in Shoot.
        if (Input.GetMouseButton(0) && RuntimeServices.EqualityOperator(this.CharPlayerName, ListWeapponNemes[1]) && this.Movement != Shoot)
        {
            Movement = Shoot;
            if (!(Time.time <= this.KnifeRate))
            {
                this.KnifeRate = Time.time + 0.2f;
                this.KillByKnife();
            }
        }
        else if (Input.GetMouseButtonDown(0) && RuntimeServices.EqualityOperator(this.CharPlayerName, ListWeapponNemes[2]) && this.Movement != Shoot)
        {
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.ListWeapponBullets[2], 0)))
            {
                this.Movement = Shoot;
                this.ListWeapponBullets[2] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.ListWeapponBullets[2], 1);
                // After the first P22 shot the HUD reads "10/11".
                GameObject.Find("Bullets").guiText.text = this.ListWeapponStore[2].ToString() + "/" + this.ListWeapponBullets[2].ToString();
                this.StartFire();
            }
            else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.ListWeapponStore[2], 0)))
            {
                this.Reloading();
            }
            else
            {
                ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
                .AudioPlay("dryfire");
            }
        }
        else if (Input.GetMouseButton(0) && RuntimeServices.EqualityOperator(this.CharPlayerName, ListWeapponNemes[3]))
        {
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.ListWeapponBullets[3], 0)))
            {
                this.Movement = Shoot;
                if (!(Time.time <= this.FireRate))
                {
                    this.ListWeapponBullets[3] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.ListWeapponBullets[3], 1);
                    GameObject.Find("Bullets").guiText.text = this.ListWeapponStore[3].ToString() + "/" + this.ListWeapponBullets[3].ToString();
                    this.FireRate = Time.time + 0.2f;
                    this.StartFire();
                }
            }
            else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.ListWeapponStore[3], 0)))
            {
                this.Reloading();
            }
            else if (!this.WeaponsHandel.transform.Find(CharPlayerName).audio.isPlaying)
            {
                ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName)
                .GetComponent(typeof(WeaponsSounds))).AudioPlay("dryfire");
            }
        }
        else if (Input.GetMouseButtonUp(0) && RuntimeServices.EqualityOperator(this.CharPlayerName, ListWeapponNemes[4]) && this.Movement != Shoot)
        {
            Movement = Shoot;
            this.StartCoroutine_Auto(this.ThrowGrenade());
        }
    }

    public virtual IEnumerator ThrowGrenade()
    {
        // The 0.3 s wait lets the throw animation start before the grenade appears.
        yield return new WaitForSeconds(0.3f);
        // The grenade starts at the camera's ShootPointer and is pushed forward with a force of
        // 600.
        Transform nGrenade = (Transform)UnityEngine.Object.Instantiate(this.Grenade, this.transform.Find("MainCamera").transform.Find("ShootPointer").transform.position, Quaternion.identity);
        nGrenade.rigidbody.AddForce(this.transform.Find("MainCamera").transform.Find("ShootPointer").transform.forward * 600);
        ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds))).AudioPlay(Shoot);
        this.GrenadeCount--;
        GameObject.Find("GrenadeNum").guiText.text = GrenadeCount.ToString();
        // With no grenades left, the player is switched back to the rifle.
        if (this.GrenadeCount <= 0)
        {
            this.StartWeapon(3);
        }
    }

    public virtual void KillByKnife()
    {
        ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
        .AudioPlay(Shoot);
        // The knife reaches 2 units from the ShootPointer and affects only colliders tagged
        // "enemy".
        Vector3 forward = GameObject.Find("ShootPointer").transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(GameObject.Find("ShootPointer").transform.position, forward, out hit, 2f) && hit.collider.tag == "enemy")
        {
            ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).Life = ((Enemies)hit.collider
            .gameObject.GetComponent(typeof(Enemies))).Life - this.Damage;
            // Only an enemy still above 0 Life gets the hit flag, hit animation and hit sound; at
            // 0 or below none of these are set here.
            if (((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).Life > 0)
            {
                ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).GetHited = true;
                ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).DoThisAnimation = ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).CharacterAnimations.Hited;
                ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).audio.clip = ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).HittedSound;
                ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).audio.Play();
            }
        }
    }

    public virtual void StartFire()
    {
        ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
        .AudioPlay(Shoot);
        // Turned off again by Update once the state leaves Shoot.
        GameObject.Find("Firelight").light.enabled = true;
        Vector3 forward = GameObject.Find("ShootPointer").transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        // Bullets reach 100 units; a miss spawns nothing and deals no damage.
        if (Physics.Raycast(GameObject.Find("ShootPointer").transform.position, forward, out hit, 100f))
        {
            if (hit.collider.tag == "enemy")
            {
                UnityEngine.Object.Instantiate(this.Smoke, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).Life = ((Enemies)hit.collider
                .gameObject.GetComponent(typeof(Enemies))).Life - this.Damage;
                if (((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).Life > 0)
                {
                    ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).GetHited = true;
                    ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).DoThisAnimation = ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).CharacterAnimations.Hited;
                    ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).audio.clip = ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).HittedSound;
                    ((Enemies)hit.collider.gameObject.GetComponent(typeof(Enemies))).audio.Play();
                }
            }
            else
            {
                // Surfaces tagged "Noeffect" get neither smoke nor a bullet mark.
                if (hit.collider.tag != "Noeffect")
                {
                    UnityEngine.Object.Instantiate(this.Smoke, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    UnityEngine.Object.Instantiate(this.BulletSight, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                }
            }
        }
    }

    public virtual void Reloading()
    {
        // Reloads only when the selected slot's magazine is below full; the callers have already
        // checked that a spare magazine exists.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", this.ListWeapponBullets[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon], this.ListWeapponBulletsOrginal[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon])))
        {
            // Reloading drops the scope with the same restore values Shooting uses.
            if (this.transform.parent.Find("SniperScope").guiTexture.enabled)
            {
                this.transform.parent.Find("SniperScope").guiTexture.enabled = false;
                this.transform.parent.Find("Cursor").guiTexture.enabled = true;
                Vector3 weaponPosition;
                weaponPosition = this.WeaponsHandel.transform.Find(CharPlayerName)
                .localPosition;
                weaponPosition.y = -1.9f;
                this.WeaponsHandel.transform.Find(CharPlayerName).localPosition = weaponPosition;
                this.transform.Find("MainCamera").camera.fieldOfView = 60;
                this.sensitivityX = 10;
                ((MouseLook_menu)this.transform.Find("MainCamera").GetComponent(typeof(MouseLook_menu))).sensitivityY = 15;
            }
            this.Movement = Reload;
            ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
            .AudioPlay(Reload);
            // One spare is used up and the magazine refilled whole, so rounds left in it are lost:
            // 5 of 30 with 10 spares becomes 30 with 9.
            this.ListWeapponStore[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.ListWeapponStore[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon], 1);
            this.ListWeapponBullets[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon] = this.ListWeapponBulletsOrginal[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon];
            GameObject.Find("Bullets").guiText.text = this.ListWeapponStore[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon].ToString() + "/" + this.ListWeapponBullets[((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon].ToString();
        }
    }

    public virtual IEnumerator GotHit()
    {
        // The first run plays the hit sound, or the die sound if Life is already gone, and flashes
        // the blood overlay for 0.2 s.
        if (!this.RePlaySound)
        {
            if (Soilder_1Movments.Life > 0)
            {
                ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
                .AudioPlay("hit");
            }
            else
            {
                ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
                .AudioPlay("die");
            }
            // The hit clip does not replace a weapon switch animation.
            if (this.Movement != WeaponUp && this.Movement != WeaponDown)
            {
                this.Movement = Hited;
            }
            this.RePlaySound = true;
            Soilder_1Movments.Hitting = true;
            GameObject.Find("Blood_Screen").guiTexture.enabled = true;
            yield return new WaitForSeconds(0.2f);
            GameObject.Find("Blood_Screen").guiTexture.enabled = false;
        }
        else if (Soilder_1Movments.Hitting && !(this.WeaponsHandel.transform.Find(CharPlayerName).animation[Movement].time <= this.WeaponsHandel.transform.Find(CharPlayerName).animation[Movement].length - 0.02f))
        {
            Soilder_1Movments.Hitting = false;
            this.RePlaySound = false;
        }
    }

    public virtual void StartWeapon(int WeaponIndex)
    {
        ((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).Selected_Weapon = WeaponIndex;
        this.CharPlayerName = (string)RuntimeServices.Coerce(this.ListWeapponNemes[WeaponIndex], typeof(string));
        int childIndex;
        // Only the child whose name matches the slot's name stays active; every other weapon model
        // is hidden.
        for (childIndex = 0; childIndex <= this.WeaponsHandel.transform.childCount - 1; childIndex++)
        {
            if (this.WeaponsHandel.transform.GetChild(childIndex).name == CharPlayerName)
            {
                this.WeaponsHandel.transform.GetChild(childIndex).gameObject.SetActive(true);
            }
            else
            {
                this.WeaponsHandel.transform.GetChild(childIndex).gameObject.SetActive(false);
            }
        }
        this.Damage = RuntimeServices.UnboxInt32(this.ListWeapponDamage[WeaponIndex]);
        // Starting the WeaponUp clip also blocks firing and reloading until it ends and Update
        // resets the state to Stand.
        this.Movement = WeaponUp;
        this.WeaponsHandel.transform.Find(CharPlayerName).animation.Play(Movement);
        ((SwitchWeapons)this.WeaponsHandel.GetComponent(typeof(SwitchWeapons))).GUIChangeWeapons(WeaponIndex);
        ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
        .AudioPlay(WeaponUp);
    }

    public virtual void MoveAfterHit(float Speed, float MovingTime)
    {
        // When MovingTime is positive, pushes the controller backwards by Speed times the frame
        // time for this one call.
        if (!(MovingTime <= 0))
        {
            MovingTime -= 0.2f;
            CharacterController cont;
            cont = (CharacterController)this.transform.GetComponent(typeof(CharacterController));
            cont.Move(-this.transform.forward * Time.deltaTime * Speed);
        }
    }

    public virtual void Moving()
    {
        CharacterController controller;
        controller = (CharacterController)this.GetComponent(typeof(CharacterController));
        // Input sets the direction only on the ground, so in the air the player keeps the last
        // grounded direction while gravity works on it.
        if (controller.isGrounded)
        {
            // Axes are combined without normalising, so at speed 8 a diagonal moves about 11.3
            // units per second against 8 straight ahead.
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = this.transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            if (Input.GetButtonDown("Jump"))
            {
                moveDirection.y = jumpSpeed;
            }
            if (Input.GetKey(KeyCode.LeftShift))
            {
                this.speed = 12;
            }
            else
            {
                this.speed = 8;
            }
        }
        // Gravity is applied every frame, including on the ground, which keeps the controller
        // pressed down so isGrounded stays true.
        moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            // Walk or Run replaces only Stand, so shooting, reloading and hit clips are not cut
            // off by moving; the matching footstep sound plays with it.
            if (this.Movement == Stand)
            {
                if (this.Movement != WeaponUp && (this.Movement != WeaponDown && this.Movement != Reload))
                {
                    if (Input.GetKey(KeyCode.LeftShift))
                    {
                        this.Movement = Run;
                    }
                    else
                    {
                        this.Movement = Walk;
                    }
                }
                ((WeaponsSounds)this.WeaponsHandel.transform.Find(CharPlayerName).GetComponent(typeof(WeaponsSounds)))
                .AudioPlay(Movement);
            }
        }
        // Only the body turns horizontally; vertical look is done by MouseLook_menu on the camera.
        this.transform.Rotate(0, Input.GetAxis("Mouse X") * this.sensitivityX, 0);
        GameObject.Find("MainCamera").transform.Rotate(0, 0, 0);
    }
}
