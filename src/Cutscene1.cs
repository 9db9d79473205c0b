/*
 * Prepares the first cutscene. Start turns on Camera_1, turns off Camera_2, stretches the
 * Blackscreen texture over the whole screen and shows Window_1 on it at zero alpha. StartCutScene
 * and HideGUI only set Steps to 1 and 6. StartGame stops the cutscene music and loads Level_1.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene1 : MonoBehaviour{
	
	
	public void Start()
{
    Steps = 0;
    Camera_1.enabled = true;
    Camera_2.enabled = false;
    // Width and height are each set by reading pixelInset into a local copy and writing it back,
    // because Rect is a struct returned by value from the property.
    int screenX = Screen.width;
    Rect rec = GameObject.Find("Blackscreen").guiTexture.pixelInset;
    rec.width = screenX;
    GameObject.Find("Blackscreen").guiTexture.pixelInset = rec;
    int screenY = Screen.height;
    Rect _rec = GameObject.Find("Blackscreen").guiTexture.pixelInset;
    _rec.height = screenY;
    GameObject.Find("Blackscreen").guiTexture.pixelInset = _rec;
    GameObject.Find("Blackscreen").guiTexture.enabled = true;
    GameObject.Find("Blackscreen").guiTexture.texture = Window_1;
    // Alpha 0 leaves the overlay enabled but invisible.
    float i = 0;
    Color color = GameObject.Find("Blackscreen").guiTexture.color;
    color.a = i;
    GameObject.Find("Blackscreen").guiTexture.color = color;
}
	
	public Texture2D Window_1;
	public Texture2D Window_2;
	public Texture2D Window_3;
	public Camera Camera_1;
	public Camera Camera_2;
	public Transform Car;
	private int Steps;

	public void StartCutScene()
	{
		Steps = 1;
	}
	
	public void StartGame()
	{
		GameObject.Find("CutScene_1Music").audio.Stop();
		Application.LoadLevel("Level_1");
	}
	
	public void HideGUI()
	{
		Steps = 6;
	}
	
}
