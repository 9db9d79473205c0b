/*
 * Prepares the second cutscene and leaves it. Start resets Steps and stretches the Blackscreen
 * texture over the screen, showing Window_1 on it at half alpha. GoToMainMenu stops this
 * cutscene's music and loads the MainMenu scene.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene2 : MonoBehaviour{
public void Start()
{
    Steps = 0;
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
    // At half alpha the scene stays visible behind the Window_1 overlay.
    float i = 0.5f;
    Color color = GameObject.Find("Blackscreen").guiTexture.color;
    color.a = i;
    GameObject.Find("Blackscreen").guiTexture.color = color;
}

	
	public Texture2D Window_1;
	public Texture2D Window_2;
	public Texture2D Window_3;
	public Camera Camera_1;
	public Transform Car;
	private int Steps;

	public void GoToMainMenu()
	{
		GameObject.Find("CutScene_2Music").audio.Stop();
		Application.LoadLevel("MainMenu");
	}
	
}
