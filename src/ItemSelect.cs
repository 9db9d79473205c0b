/*
 * Runs the main menu as a shooting gallery. Awake stops play, hides the software cursor and sizes
 * ScreenA and Blackscreen to the screen. A first left click clears the FireToStart prompt and
 * starts play. While StopGame is false, each click casts a ray, plays the shoot animation and
 * sound, drops smoke where the ray hits, and kills any enemy figure it hits. Killing Controls or
 * About raises ScreenA with the matching image; killing StartGame fades Blackscreen to half alpha
 * and then loads the first cutscene.
 */
using UnityEngine;

[System.Serializable]
public class ItemSelect : MonoBehaviour{
	
	public Animation Character;
	private bool RiseUp;
	
	public AudioClip ShootSound;
	public Transform Smoke;
	/// <summary>
	/// Static, so it is shared with BackBtn and MouseLook_menu and keeps its value across scene
	/// loads.
	/// </summary>
	[System.NonSerialized]
	public static bool StopGame = true;
	
	public void Awake()
	{
		// StopGame is static: a later visit to the menu starts stopped like the first.
		StopGame = true;
		Screen.lockCursor = true;
		GameObject.Find("Mouse").guiTexture.enabled = false;
		int screenX = Screen.width;
		Rect rec = GameObject.Find("ScreenA").guiTexture.pixelInset;
		rec.width = screenX;
		GameObject.Find("ScreenA").guiTexture.pixelInset = rec;
		int screenY = Screen.height;
		Rect _rec = GameObject.Find("ScreenA").guiTexture.pixelInset;
		_rec.height = screenY;
		GameObject.Find("ScreenA").guiTexture.pixelInset = _rec;
		int screenBX = Screen.width;
		Rect recB = GameObject.Find("Blackscreen").guiTexture.pixelInset;
		recB.width = screenBX;
		GameObject.Find("Blackscreen").guiTexture.pixelInset = recB;
		int screenBY = Screen.height;
		Rect _recB = GameObject.Find("Blackscreen").guiTexture.pixelInset;
		_recB.height = screenBY;
		GameObject.Find("Blackscreen").guiTexture.pixelInset = _recB;

	}
	
	public void Update()
	{
		if(RiseUp)
		{
			// Raises ScreenA by 0.01 per frame, about 100 frames from -1, then pins it at 0 and
			// shows the back button that lowers it again.
			if(GameObject.Find("ScreenA").transform.position.y < 0)
			{
				float ScreenY = GameObject.Find("ScreenA").transform.position.y + 0.01f;
				Vector3 pos = GameObject.Find("ScreenA").transform.position;
				pos.y = ScreenY;
				GameObject.Find("ScreenA").transform.position = pos;
			}
			else
			{
				RiseUp = false;
				int YS = 0;
				Vector3 _pos = GameObject.Find("ScreenA").transform.position;
				_pos.y = YS;
				GameObject.Find("ScreenA").transform.position = _pos;
				GameObject.Find("BackBtn").guiTexture.enabled = true;
			}
		}
		
		
		if(StartGame)
		{
			// Fades in by 0.01 alpha per frame, about 50 frames from 0 to 0.5. Clearing StartGame
			// in the else branch stops LoadCutScene from being scheduled again on every later
			// frame.
			if(GameObject.Find("Blackscreen").guiTexture.color.a < 0.5f)
			{
				float alpha = GameObject.Find("Blackscreen").guiTexture.color.a + 0.01f;
				Color color = GameObject.Find("Blackscreen").guiTexture.color;
				color.a = alpha;
				GameObject.Find("Blackscreen").guiTexture.color = color;
			}
			else
			{
				Invoke("LoadCutScene", 1.2f);
				StartGame = false;
			}
		}
		// Escape frees the cursor; the next shooting click locks it again.
		if(Input.GetKeyUp(KeyCode.Escape))
		Screen.lockCursor = false;
	
		if(!StopGame)
		{
			var forward = transform.TransformDirection(Vector3.forward);
			RaycastHit hit;
			// The ray reaches 100 units; a click that hits nothing does nothing, not even the
			// shoot animation.
			if(Physics.Raycast(transform.position, forward, out hit, 100))
			{
				
				// Clicks fire only once the FireToStart prompt is gone.
				if(Input.GetMouseButtonUp(0) && !GameObject.Find("FireToStart").guiText.enabled)
				{ 
						if(!Screen.lockCursor)
						Screen.lockCursor = true;
					
						Character.Play("shoot");
						audio.clip = ShootSound;
						audio.Play();
					Instantiate(Smoke, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
							if(hit.collider.tag == "enemy")
							{
								// A figure already in die is skipped, so shooting its body cannot
								// rerun its action.
								if((hit.collider.GetComponent(typeof(SkeltonChr)) as SkeltonChr).Movement != "die")
								{
									(hit.collider.GetComponent(typeof(SkeltonChr)) as SkeltonChr).Movement = "die";
									hit.collider.gameObject.transform.animation.CrossFade("die", 0.1f);
									(hit.collider.GetComponent(typeof(CharacterController)) as CharacterController).enabled = false;
									if(hit.collider.name == "Controls")
									{
										// StopGame is set at once, so no more shots land in the
										// 0.9 s before ScreenA starts to rise.
										Invoke("Rise_Up", 0.9f);
										StopGame = true;
										GameObject.Find("ScreenA").guiTexture.texture = ControlImage;
									}
									else if(hit.collider.name == "About")
									{
										Invoke("Rise_Up", 0.9f);
										StopGame = true;
										GameObject.Find("ScreenA").guiTexture.texture = AboutImage;
									}
									if(hit.collider.name == "StartGame")
									{
										Invoke("BlackScreen", 0.9f);
										StopGame = true;
										GameObject.Find("Blackscreen").guiTexture.enabled = true;
									}
								}
							}
				}
			}
		}
		// Hiding Blackscreen also resets its alpha to 0, so a later fade starts from zero.
		if(Input.GetMouseButtonUp(0) && GameObject.Find("FireToStart").guiText.enabled)
		{
			GameObject.Find("FireToStart").guiText.enabled = false;
			GameObject.Find("Blackscreen").guiTexture.enabled = false;
			int alph = 0;
			Color clr = GameObject.Find("Blackscreen").guiTexture.color;
			clr.a = alph;
			GameObject.Find("Blackscreen").guiTexture.color = clr;
			StopGame = false;
			Screen.lockCursor = true;
			Screen.showCursor = false;
		}
	}
	
	/// <summary>
	/// Called by Invoke after a StartGame hit; Update then runs the fade.
	/// </summary>
	public void BlackScreen()
	{
		StartGame = true;
	}
	public Texture2D ControlImage;
	public Texture2D AboutImage;
	
	/// <summary>
	/// Called by Invoke after a Controls or About hit: it frees the cursor and swaps the hidden
	/// hardware cursor for the Mouse texture.
	/// </summary>
	public void Rise_Up()
	{
		RiseUp = true;
		Screen.lockCursor = false;
		GameObject.Find("Mouse").guiTexture.enabled = true;
		Screen.showCursor = false;
	}
	
	private bool StartGame;
	
	/// <summary>
	/// StopGame outlives the scene load, so it is cleared here for the scene that follows.
	/// </summary>
	public void LoadCutScene()
	{
		Application.LoadLevel("CutScene_1");
		StopGame = false;
		StartGame = false;
	}
	
}
