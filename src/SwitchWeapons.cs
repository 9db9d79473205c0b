/*
 * Switches the player's weapon between slots 1 to 4 with the number keys or Q/E, where slot 4 is
 * available only while GrenadeCount is above zero. A switch spans several frames and shares its
 * state with the Soilder_1Movments component on PlayerControler. First the new slot, damage and
 * next weapon name are set, the HUD is updated and the outgoing weapon's down animation starts.
 * Once that animation is nearly over, the matching child weapon is activated and its up animation
 * plays. CharPlayerName names the weapon currently shown, and all animation and sound lookups go
 * through it.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SwitchWeapons : MonoBehaviour
{
    /// <summary>
    /// Root object holding the SniperScope and Cursor HUD elements.
    /// </summary>
    public Transform MainPlayerObject;

    public Transform PlayerControler;

    public GUI_Weapons_Textures GUIWeaponsTextures;

    public GUI_Weapons_Items GUIWeaponsItems;

    /// <summary>
    /// Current slot, 1 to 4, which is also the index into the Soilder_1Movments weapon lists.
    /// </summary>
    public int Selected_Weapon;

    /// <summary>
    /// Child name of the weapon to show once the down animation finishes.
    /// </summary>
    private string NextWeapon;

    private string WeaponName;

    public SwitchWeapons()
    {
        this.GUIWeaponsTextures = new GUI_Weapons_Textures();
        this.GUIWeaponsItems = new GUI_Weapons_Items();
        this.Selected_Weapon = 1;
        this.NextWeapon = string.Empty;
        this.WeaponName = string.Empty;
    }

    public virtual void Update()
    {
        // Input is taken only when Movement equals neither WeaponUp nor WeaponDown, so no switch
        // starts mid-switch, only while Life is above 0, and only if one of the six keys went down
        // this frame. The WeaponUp side is read by property name and compared with the runtime's
        // equality.
        if (!RuntimeServices.EqualityOperator(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement, UnityRuntimeServices.GetProperty(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))), "WeaponUp")) && ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement != ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).WeaponDown && Soilder_1Movments.Life > 0 && (Input.GetKeyDown("1") || Input.GetKeyDown("2") || Input.GetKeyDown("3") || Input.GetKeyDown("4") || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.E)))
        {
            // Zero means no switch; any positive value is the target slot.
            int slot = 0;
            // Q steps back and wraps. From slot 1 it goes to 0, then to 4 if grenades are held or
            // to 3 if not; from 4 it goes to 3.
            if (Input.GetKeyDown(KeyCode.Q))
            {
                slot = this.Selected_Weapon;
                slot--;
                if (slot <= 0 && ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).GrenadeCount > 0)
                {
                    slot = 4;
                }
                else
                {
                    if (slot <= 0)
                    {
                        slot = 3;
                    }
                }
            }
            else
            {
                // E steps forward and wraps. From 3 it goes to 4, or to 1 without grenades; from 4
                // it goes to 5, which wraps to 1.
                if (Input.GetKeyDown(KeyCode.E))
                {
                    slot = this.Selected_Weapon;
                    slot++;
                    if (slot == 4 && ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).GrenadeCount <= 0)
                    {
                        slot = 1;
                    }
                    else
                    {
                        if (slot == 5)
                        {
                            slot = 1;
                        }
                    }
                }
            }
            // A number key overrides Q or E pressed in the same frame. Pressing the key of the
            // weapon already held leaves slot at zero unless Q or E also set it.
            if (Input.GetKeyDown("1") && this.Selected_Weapon != 1)
            {
                slot = 1;
            }
            else
            {
                if (Input.GetKeyDown("2") && this.Selected_Weapon != 2)
                {
                    slot = 2;
                }
                else
                {
                    if (Input.GetKeyDown("3") && this.Selected_Weapon != 3)
                    {
                        slot = 3;
                    }
                    else
                    {
                        // The grenade slot can be picked directly only while GrenadeCount is above
                        // zero.
                        if (Input.GetKeyDown("4") && this.Selected_Weapon != 4 && ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).GrenadeCount > 0)
                        {
                            slot = 4;
                        }
                    }
                }
            }
            // Any positive slot starts a switch, even one reached by Q or E that equals the
            // current slot.
            if (slot > 0)
            {
                // If the sniper scope is showing, the zoom is undone first. The scope is hidden,
                // the cursor shown, the current weapon's model put back at local y of -1.9, the
                // field of view set to 60 and the sensitivities to 10 and 15.
                if (this.MainPlayerObject.Find("SniperScope").guiTexture.enabled)
                {
                    this.MainPlayerObject.Find("SniperScope").guiTexture.enabled = false;
                    this.MainPlayerObject.Find("Cursor").guiTexture.enabled = true;
                    Vector3 localPosition = this.transform.Find(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).CharPlayerName).localPosition;
                    localPosition.y = -1.9f;
                    this.transform.Find(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).CharPlayerName).localPosition = localPosition;
                    this.transform.parent.camera.fieldOfView = 60f;
                    ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).sensitivityX = 10;
                    ((MouseLook_menu)this.transform.parent.GetComponent(typeof(MouseLook_menu))).sensitivityY = 15;
                }
                ((WeaponsSounds)this.transform.Find(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).CharPlayerName).GetComponent(typeof(WeaponsSounds))).AudioPlay(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).WeaponDown);
                // Selected_Weapon is updated before the HUD refresh, so the new slot is
                // highlighted while the old weapon is still being lowered.
                this.Selected_Weapon = slot;
                this.GUIChangeWeapons(this.Selected_Weapon);
                ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement = ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).WeaponDown;
                // CharPlayerName still names the outgoing weapon here, so the down animation plays
                // on the old model.
                this.transform.Find(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).CharPlayerName).animation.Play(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement);
                // The lists are indexed directly by slot number 1 to 4. The next weapon's name and
                // its damage both come from the new slot, and the damage applies at once, before
                // the new model is visible.
                this.NextWeapon = (string)RuntimeServices.Coerce(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).ListWeapponNemes[this.Selected_Weapon], typeof(string));
                ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Damage = RuntimeServices.UnboxInt32(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).ListWeapponDamage[this.Selected_Weapon]);
                // Kept alongside NextWeapon so that CharPlayerName can be set to it when the
                // switch completes.
                this.WeaponName = this.NextWeapon;
            }
        }
        // Completes the switch once the down animation's time is past its length minus 0.02 s; for
        // a 0.5 s clip that is after 0.48 s.
        if (((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement == ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).WeaponDown && !(this.transform.Find(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).CharPlayerName).animation[((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement].time <= this.transform.Find(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).CharPlayerName).animation[((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement].length - 0.02f))
        {
            // After this, CharPlayerName points at the new weapon, and Movement becomes WeaponUp,
            // which keeps the key check above closed while it stays that way.
            this.WeaponSwitch(this.NextWeapon);
            ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).CharPlayerName = this.WeaponName;
            ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement = ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).WeaponUp;
            // The up animation and its sound play on the newly activated child.
            this.transform.Find(this.NextWeapon).animation.Play(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).Movement);
            ((WeaponsSounds)this.transform.Find(this.NextWeapon).GetComponent(typeof(WeaponsSounds))).AudioPlay(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).WeaponUp);
        }
    }

    /// <summary>
    /// Activates every direct child named name and deactivates all others; if no child matches, all
    /// of them end up inactive.
    /// </summary>
    public virtual void WeaponSwitch(string name)
    {
        for (int i = 0; i <= this.transform.childCount - 1; i++)
        {
            if (this.transform.GetChild(i).name == name)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets all four slot icons to Up and hides the grenade counter if it exists, then marks the
    /// chosen slot Down and shows its weapon picture. Slot 1 hides the ammo text. Slots 2 and 3
    /// show their ListWeapponStore and ListWeapponBullets entries joined by a slash, such as
    /// "30/90". Slot 4 shows GrenadeCount instead. Any other number leaves only the reset.
    /// </summary>
    public virtual void GUIChangeWeapons(int WeaponNumber)
    {
        this.GUIWeaponsItems.GUI_Item1.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item1_Up;
        this.GUIWeaponsItems.GUI_Item2.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item2_Up;
        this.GUIWeaponsItems.GUI_Item3.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item3_Up;
        this.GUIWeaponsItems.GUI_Item4.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item4_Up;
        // GameObject.Find returns null when nothing by that name exists, so the counter is only
        // hidden when present.
        if (GameObject.Find("GrenadeNum") != null)
        {
            GameObject.Find("GrenadeNum").guiText.enabled = false;
        }
        if (WeaponNumber == 1)
        {
            this.GUIWeaponsItems.GUI_Item1.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item1_Down;
            this.GUIWeaponsItems.GUI_Weapon.guiTexture.texture = this.GUIWeaponsTextures.GUI_Weapon_1;
            GameObject.Find("Bullets").guiText.enabled = false;
        }
        else
        {
            if (WeaponNumber == 2)
            {
                this.GUIWeaponsItems.GUI_Item2.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item2_Down;
                this.GUIWeaponsItems.GUI_Weapon.guiTexture.texture = this.GUIWeaponsTextures.GUI_Weapon_2;
                GameObject.Find("Bullets").guiText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).ListWeapponStore[2].ToString(), "/"), ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).ListWeapponBullets[2].ToString());
                GameObject.Find("Bullets").guiText.enabled = true;
            }
            else
            {
                if (WeaponNumber == 3)
                {
                    this.GUIWeaponsItems.GUI_Item3.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item3_Down;
                    this.GUIWeaponsItems.GUI_Weapon.guiTexture.texture = this.GUIWeaponsTextures.GUI_Weapon_3;
                    GameObject.Find("Bullets").guiText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).ListWeapponStore[3].ToString(), "/"), ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).ListWeapponBullets[3].ToString());
                    GameObject.Find("Bullets").guiText.enabled = true;
                }
                else
                {
                    if (WeaponNumber == 4)
                    {
                        this.GUIWeaponsItems.GUI_Item4.guiTexture.texture = this.GUIWeaponsTextures.GUI_Item4_Down;
                        this.GUIWeaponsItems.GUI_Weapon.guiTexture.texture = this.GUIWeaponsTextures.GUI_Weapon_4;
                        GameObject.Find("Bullets").guiText.enabled = false;
                        GameObject.Find("GrenadeNum").guiText.text = ((Soilder_1Movments)this.PlayerControler.GetComponent(typeof(Soilder_1Movments))).GrenadeCount.ToString();
                        GameObject.Find("GrenadeNum").guiText.enabled = true;
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
