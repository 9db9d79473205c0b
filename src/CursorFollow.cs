/*
 * Draws a software cursor: each frame it moves this GUITexture's pixel inset so its lower-left
 * corner sits half a pixel right of and above the mouse position.
 */
using UnityEngine;

[System.Serializable]
public class CursorFollow : MonoBehaviour{
	public void Start()
	{
		
	}
	
	public void Update()
	{
		float X = Input.mousePosition.x+.5f;
		Rect XPixel = this.guiTexture.pixelInset;
		XPixel.x = X;
		this.guiTexture.pixelInset = XPixel;
		float Y = Input.mousePosition.y+.5f;
		Rect YPixel = this.guiTexture.pixelInset;
		YPixel.y = Y;
		this.guiTexture.pixelInset = YPixel;
	}
	
}
