/*
 * Serializable holder for the HUD objects that SwitchWeapons.GUIChangeWeapons retextures: four
 * slot icons and the current-weapon picture.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GUI_Weapons_Items
{
    public GameObject GUI_Item1;

    public GameObject GUI_Item2;

    public GameObject GUI_Item3;

    public GameObject GUI_Item4;

    public GameObject GUI_Weapon;

    public GUI_Weapons_Items()
    {
    }
}
