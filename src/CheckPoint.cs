/*
 * Keeps one checkpoint snapshot of the player's life, collected parts, grenades and the ammo of
 * weapon slots 2 and 3. Save copies these values from Soilder_1Movments into the serialized
 * fields. Load writes them back, or writes fixed starting values instead, then moves the player to
 * a fixed spot and closes the game-over screen. MenuItem calls Load on the Player object's
 * CheckPoint when the LoadGame button is released.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CheckPoint : MonoBehaviour
{
	public int GrenadeCount = 3;

	public int GunBullets;

	public int GunStore;

	public int MachinBullets;

	public int MachinStore;

	public int Life = 100;

	public int PartsCount;

	public virtual void Load()
	{
		// The branch depends on the player's current part count, not on the saved one. With zero
		// parts collected, the saved fields are ignored and the fixed defaults below are used.
		if (Soilder_1Movments.PartsCount > 0)
		{
			Soilder_1Movments.Life = Life;
			GameObject.Find("Player_Health").guiText.text = Soilder_1Movments.Life.ToString();
			Soilder_1Movments.PartsCount = PartsCount;
			GameObject.Find("PartsCount").guiText.text = RuntimeServices.op_Addition(Soilder_1Movments.PartsCount.ToString(), "/6");
			GetComponent<Soilder_1Movments>().ListWeapponBullets[2] = GunBullets;
			GetComponent<Soilder_1Movments>().ListWeapponStore[2] = GunStore;
			GetComponent<Soilder_1Movments>().ListWeapponBullets[3] = MachinBullets;
			GetComponent<Soilder_1Movments>().ListWeapponStore[3] = MachinStore;
			GetComponent<Soilder_1Movments>().GrenadeCount = GrenadeCount;
			GetComponent<Soilder_1Movments>().StartWeapon(3);
			// The label reads store, slash, bullets. For example, MachinStore 5 and MachinBullets
			// 20 show "5/20".
			GameObject.Find("Bullets").guiText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(MachinStore.ToString(), "/"),MachinBullets.ToString());
		}
		else
		{
			Soilder_1Movments.Life = 100;
			GameObject.Find("Player_Health").guiText.text = "100";
			Soilder_1Movments.PartsCount = 0;
			GameObject.Find("PartsCount").guiText.text = "0/6";
			GetComponent<Soilder_1Movments>().ListWeapponBullets[2] = 12;
			GetComponent<Soilder_1Movments>().ListWeapponStore[2] = 10;
			GetComponent<Soilder_1Movments>().ListWeapponBullets[3] = 30;
			GetComponent<Soilder_1Movments>().ListWeapponStore[3] = 10;
			GameObject.Find("Bullets").guiText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(MachinStore.ToString(), "/"),MachinBullets.ToString());
			GetComponent<Soilder_1Movments>().GrenadeCount = 3;
			GetComponent<Soilder_1Movments>().StartWeapon(3);
		}
		// This runs after either branch. The player goes to local position (445, 5, 610), and the
		// x, y and z components of its local rotation are set to zero.
		Vector3 position = GameObject.Find("Player").transform.localPosition;
		position.x = 445;
		position.y = 5;
		position.z = 610;
		GameObject.Find("Player").transform.localPosition = position;
		Quaternion rotation = GameObject.Find("Player").transform.localRotation;
		rotation.x = 0;
		rotation.y = 0;
		rotation.z = 0;
		GameObject.Find("Player").transform.localRotation = rotation;
		// Hides the menu buttons and the black screen and clears the player's death flag. It also
		// sets the controller's height and center, hides the cursor and sets StopGame to false.
		GameObject.Find("LoadGame").guiTexture.enabled = false;
		GameObject.Find("GoToMainMenu").guiTexture.enabled = false;
		GameObject.Find("Blackscreen").guiTexture.enabled = false;
		GameObject.Find("Player").GetComponent<Soilder_1Movments>().ImDied = false;
		GameObject.Find("Player").GetComponent<CharacterController>().height = 2.3f;
		GameObject.Find("Player").GetComponent<CharacterController>().center = new Vector3(0,1.02f,0.12f);
		Screen.showCursor = false;
		Soilder_1Movments.StopGame = false;
	}

	public virtual void Save()
	{
		Life = Soilder_1Movments.Life;
		PartsCount = Soilder_1Movments.PartsCount;
		GrenadeCount = GetComponent<Soilder_1Movments>().GrenadeCount;
		// The weapon lists hold boxed values, so each entry is unboxed to int. Index 2 feeds the
		// Gun fields and index 3 the Machin fields, the same slots Load writes.
		GunBullets = RuntimeServices.UnboxInt32(GetComponent<Soilder_1Movments>().ListWeapponBullets[2]);
		GunStore = RuntimeServices.UnboxInt32(GetComponent<Soilder_1Movments>().ListWeapponStore[2]);
		MachinBullets = RuntimeServices.UnboxInt32(GetComponent<Soilder_1Movments>().ListWeapponBullets[3]);
		MachinStore = RuntimeServices.UnboxInt32(GetComponent<Soilder_1Movments>().ListWeapponStore[3]);
	}
}
