/*
 * Serializable inspector settings: one flag for each menu action a button may take, plus a
 * background texture.
 */
using UnityEngine;

[System.Serializable]
public class Button_Function{
	public bool Exit;
	public bool BackToMainMenu;
	public bool ConfirmExitYes;
	public bool ConfirmExitNo;
	public bool ConfirmMainMenuYes;
	public bool ConfirmMainMenuNo;
	public bool GoToMainMenu;
	public bool Resume;
	public bool Load;
	
	public Texture2D BackgoundTexture;
	
}
