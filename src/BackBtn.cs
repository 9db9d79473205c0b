/*
 * Lowers the info screen after the player clicks back, and puts the About and Controls figures
 * back in play. The click hides the button, returns both figures to their standing animation and
 * plays a sound. Each frame it then lowers ScreenA by 0.01 until y reaches -1. At that point it
 * pins ScreenA there, hides the Mouse texture, locks the cursor and clears ItemSelect.StopGame so
 * shooting works again.
 */
using UnityEngine;

[System.Serializable]
public class BackBtn : MonoBehaviour{
	private bool Start;

	public void OnMouseUp()
	{
		GameObject.Find("BackBtn").guiTexture.enabled = false;
		Start = true;
		// Shooting a figure disabled its controller and set Movement to die; this undoes both, so
		// SkeltonChr resumes its idle loop.
		GameObject.Find("About").animation.Play("stand_menu");
		GameObject.Find("Controls").animation.Play("stand_menu");
		(GameObject.Find("About").GetComponent(typeof(CharacterController)) as CharacterController).enabled = true;
		(GameObject.Find("Controls").GetComponent(typeof(CharacterController)) as CharacterController).enabled = true;
		(GameObject.Find("About").GetComponent(typeof(SkeltonChr)) as SkeltonChr).Movement = "stand_menu";
		(GameObject.Find("Controls").GetComponent(typeof(SkeltonChr)) as SkeltonChr).Movement = "stand_menu";
		audio.Play();
	}

	public void Update () 
	{
		if(Start)
		{
			if(GameObject.Find("ScreenA").transform.position.y > -1)
			{
				// Starting from y = 0, this takes about 100 frames to pass -1; the else branch
				// then snaps y to exactly -1 to remove any float drift.
				float ScreenY = GameObject.Find("ScreenA").transform.position.y - 0.01f;
				Vector3 pos = GameObject.Find("ScreenA").transform.position;
				pos.y = ScreenY;
				GameObject.Find("ScreenA").transform.position = pos;
			}
			else
			{
				Start = false;
				int YS = -1;
				Vector3 _pos = GameObject.Find("ScreenA").transform.position;
				_pos.y = YS;
				GameObject.Find("ScreenA").transform.position = _pos; 
				GameObject.Find("Mouse").guiTexture.enabled = false;
				Screen.lockCursor = true;
				ItemSelect.StopGame = false;
			}
		}	
	}
	
}
