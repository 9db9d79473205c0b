/*
 * Drives one clickable GUI button of the in-game menu and its confirmation dialogs. Start renames
 * the object after its function flag, and the handlers then find buttons by those names with
 * GameObject.Find. Mouse events press and release the button, swap its texture, color and sound,
 * and pulse its scale while hovered. On release the button runs its function: it shows or hides
 * the menu, loads the checkpoint, opens a dialog, quits or loads the MainMenu level.
 * ShowHideGamePlayMenu sets the visibility of the four menu buttons and the Mouse object, then
 * sets StopGame to match.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class MenuItem : MonoBehaviour
{
	public string GuiBackgroundName = "MenuBackground";

	/// <summary>
	/// Names of the confirmation dialog objects, looked up each time a dialog is opened, checked or
	/// closed.
	/// </summary>
	public string GuiConfirmExitName = "GUI_ConfirmExit";

	public string GUIConfirmMainMenu = "GUI_ConfirmMainMenu";

	public Button_Function ButtonsFunctions = new Button_Function();

	public Change_Colors ChangeColors = new Change_Colors();

	public Scale_Button ScaleButton = new Scale_Button();

	public Button_Position ButtonPosition = new Button_Position();

	public Button_Sounds ButtonSounds = new Button_Sounds();

	public Button_Texture ButtonTexture = new Button_Texture();

	/// <summary>
	/// Local scale x and y as set in the scene, read in Start. The hover pulse shrinks back to this
	/// x, and OnMouseExit restores both.
	/// </summary>
	private float ButtonWidth;

	private float ButtonHeight;

	/// <summary>
	/// True while the hover pulse is shrinking, false while it grows.
	/// </summary>
	private bool Scaled;

	public virtual void Start()
	{
		ButtonWidth = transform.localScale.x;
		ButtonHeight = transform.localScale.y;
		// The flags are checked in a fixed order and only the first true one names the object. A
		// button with both Exit and Resume set becomes "ExitGame"; with no flag set, the name
		// stays as it is.
		if (ButtonsFunctions.Exit)
		{
			transform.name = "ExitGame";
		}
		else
		{
			if (ButtonsFunctions.BackToMainMenu)
			{
				transform.name = "BackToMainMenu";
			}
			else
			{
				if (ButtonsFunctions.ConfirmExitYes)
				{
					transform.name = "ConfirmExit_Yes";
				}
				else
				{
					if (ButtonsFunctions.ConfirmExitNo)
					{
						transform.name = "ConfirmExit_No";
					}
					else
					{
						if (ButtonsFunctions.ConfirmMainMenuYes)
						{
							transform.name = "ConfirmMainMenu_Yes";
						}
						else
						{
							if (ButtonsFunctions.ConfirmMainMenuNo)
							{
								transform.name = "ConfirmMainMenu_No";
							}
							else
							{
								if (ButtonsFunctions.GoToMainMenu)
								{
									transform.name = "GoToMainMenu";
								}
								else
								{
									if (ButtonsFunctions.Resume)
									{
										transform.name = "ResumeGame";
									}
									else
									{
										if (ButtonsFunctions.Load)
										{
											transform.name = "LoadGame";
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void OnMouseUp()
	{
		// Moves the button back up by the amount OnMouseDown moved it down, so a full click leaves
		// it where it was.
		if (ButtonPosition.ChangePosition)
		{
			Vector3 position = transform.position;
			position.y += ButtonPosition.Y;
			transform.position = position;
		}
		if (ButtonsFunctions.Resume)
		{
			// The visibility of the ResumeGame button decides the action. If it is visible, the
			// menu is open, so this click closes it and locks the cursor; otherwise the menu is
			// opened.
			if (GameObject.Find("ResumeGame").guiTexture.enabled)
			{
				StartCoroutine_Auto(ShowHideGamePlayMenu(false));
				Screen.lockCursor = true;
			}
			else
			{
				StartCoroutine_Auto(ShowHideGamePlayMenu(true));
			}
		}
		else
		{
			if (ButtonsFunctions.Load)
			{
				// Same toggle as Resume, except that when the menu is open the Player's checkpoint
				// is loaded before the menu is hidden.
				if (GameObject.Find("LoadGame").guiTexture.enabled)
				{
					GameObject.Find("Player").GetComponent<CheckPoint>().Load();
					StartCoroutine_Auto(ShowHideGamePlayMenu(false));
					Screen.lockCursor = true;
				}
				else
				{
					StartCoroutine_Auto(ShowHideGamePlayMenu(true));
				}
			}
			else
			{
				if (ButtonsFunctions.GoToMainMenu)
				{
					GameObject.Find(GUIConfirmMainMenu).guiTexture.enabled = true;
					GameObject.Find("ConfirmMainMenu_Yes").guiTexture.enabled = true;
					GameObject.Find("ConfirmMainMenu_No").guiTexture.enabled = true;
				}
				else
				{
					if (ButtonsFunctions.Exit)
					{
						GameObject.Find(GuiConfirmExitName).guiTexture.enabled = true;
						GameObject.Find("ConfirmExit_Yes").guiTexture.enabled = true;
						GameObject.Find("ConfirmExit_No").guiTexture.enabled = true;
					}
					else
					{
						// Yes and No buttons run their function only while their dialog is
						// visible. The exit dialog is checked before the main-menu dialog.
						if (GameObject.Find(GuiConfirmExitName).guiTexture.enabled)
						{
							if (ButtonsFunctions.ConfirmExitYes)
							{
								Application.Quit();
							}
							else
							{
								if (ButtonsFunctions.ConfirmExitNo)
								{
									// Declining hides the dialog and its two buttons and shows the
									// menu again.
									GameObject.Find(GuiConfirmExitName).guiTexture.enabled = false;
									GameObject.Find("ConfirmExit_Yes").guiTexture.enabled = false;
									GameObject.Find("ConfirmExit_No").guiTexture.enabled = false;
									StartCoroutine_Auto(ShowHideGamePlayMenu(true));
								}
							}
						}
						else
						{
							if (GameObject.Find(GUIConfirmMainMenu).guiTexture.enabled)
							{
								if (ButtonsFunctions.ConfirmMainMenuYes)
								{
									Application.LoadLevel("MainMenu");
								}
								else
								{
									if (ButtonsFunctions.ConfirmMainMenuNo)
									{
										StartCoroutine_Auto(ShowHideGamePlayMenu(true));
										GameObject.Find(GUIConfirmMainMenu).guiTexture.enabled = false;
										GameObject.Find("ConfirmMainMenu_Yes").guiTexture.enabled = false;
										GameObject.Find("ConfirmMainMenu_No").guiTexture.enabled = false;
									}
								}
							}
						}
					}
				}
			}
		}
		// The release texture and sound apply to every button, whatever branch ran above. An empty
		// slot leaves the current texture or clip unchanged.
		if (ButtonTexture.MouseUp != null)
		{
			guiTexture.texture = ButtonTexture.MouseUp;
		}
		if (ButtonSounds.Mouse_Up != null)
		{
			audio.clip = ButtonSounds.Mouse_Up;
			audio.Play();
		}
	}

	public virtual void Update()
	{
		// Escape opens the menu only outside the MainMenu level and only while ResumeGame and
		// LoadGame are both hidden. Pressing it with the menu already open therefore starts
		// nothing.
		if (Input.GetKeyUp(KeyCode.Escape) && Application.loadedLevelName != "MainMenu" && !GameObject.Find("ResumeGame").guiTexture.enabled && !GameObject.Find("LoadGame").guiTexture.enabled)
		{
			StartCoroutine_Auto(ShowHideGamePlayMenu(true));
		}
	}

	public virtual IEnumerator ShowHideGamePlayMenu(bool State)
	{
		// A missing UnityEngine.Object converts to false, so scenes that lack any of these four
		// buttons skip them.
		if ((bool) GameObject.Find("ResumeGame"))
		{
			GameObject.Find("ResumeGame").guiTexture.enabled = State;
		}
		if ((bool) GameObject.Find("LoadGame"))
		{
			GameObject.Find("LoadGame").guiTexture.enabled = State;
		}
		if ((bool) GameObject.Find("GoToMainMenu"))
		{
			GameObject.Find("GoToMainMenu").guiTexture.enabled = State;
		}
		if ((bool) GameObject.Find("ExitGame"))
		{
			GameObject.Find("ExitGame").guiTexture.enabled = State;
		}
		// The system cursor is hidden whether the menu opens or closes, while the Mouse object
		// follows State.
		Screen.showCursor = false;
		GameObject.Find("Mouse").guiTexture.enabled = State;
		// StopGame changes 0.2 seconds after the buttons do, so during that wait it still holds
		// its previous value.
		yield return new WaitForSeconds(0.2f);
		Soilder_1Movments.StopGame = State;
	}

	public virtual void OnMouseOver()
	{
		if (ScaleButton.Scale)
		{
			// OnMouseOver runs every frame, so the button pulses. It grows by ScaledValue until x
			// reaches MaxScale, then shrinks back to its size in the scene, then grows again. For
			// example, with ScaledValue 0.01, going from 1.0 to 1.2 takes about 20 frames. Both
			// blocks run in the same frame, so shrinking starts on the frame the limit is hit.
			if (!(transform.localScale.x >= ScaleButton.MaxScale) && !Scaled)
			{
				Vector3 localScale = transform.localScale;
				localScale.x += ScaleButton.ScaledValue;
				localScale.y += ScaleButton.ScaledValue;
				transform.localScale = localScale;
			}
			else
			{
				Scaled = true;
			}
			if (!(transform.localScale.x <= ButtonWidth) && Scaled)
			{
				Vector3 localScale = transform.localScale;
				localScale.x -= ScaleButton.ScaledValue;
				localScale.y -= ScaleButton.ScaledValue;
				transform.localScale = localScale;
			}
			else
			{
				Scaled = false;
			}
		}
	}

	public virtual void OnMouseDown()
	{
		if (ButtonPosition.ChangePosition)
		{
			Vector3 position = transform.position;
			position.y -= ButtonPosition.Y;
			transform.position = position;
		}
		// Press feedback: the offset, texture and sound are each applied only when configured.
		if (ButtonTexture.MouseDown != null)
		{
			guiTexture.texture = ButtonTexture.MouseDown;
		}
		if (ButtonSounds.Mouse_Down != null)
		{
			audio.clip = ButtonSounds.Mouse_Down;
			audio.Play();
		}
	}

	public virtual void OnMouseEnter()
	{
		if (ChangeColors.Change)
		{
			Color color = guiTexture.color;
			color.r = ChangeColors.R;
			color.g = ChangeColors.G;
			color.b = ChangeColors.B;
			guiTexture.color = color;
		}
		if (ButtonTexture.MouseEnter != null)
		{
			guiTexture.texture = ButtonTexture.MouseEnter;
		}
		if (ButtonSounds.Mouse_Enter != null)
		{
			audio.clip = ButtonSounds.Mouse_Enter;
			audio.Play();
		}
	}

	public virtual void OnMouseExit()
	{
		if (ChangeColors.Change)
		{
			// Leaving the button always sets its color to a grey of 0.5, not to the color it had
			// before OnMouseEnter.
			Color color = guiTexture.color;
			color.r = 0.5f;
			color.g = 0.5f;
			color.b = 0.5f;
			guiTexture.color = color;
		}
		if (ScaleButton.Scale)
		{
			// Restores the scene scale read in Start, which ends any pulse in progress.
			Vector3 localScale = transform.localScale;
			localScale.x = ButtonWidth;
			localScale.y = ButtonHeight;
			transform.localScale = localScale;
		}
		if (ButtonTexture.MouseExit != null)
		{
			guiTexture.texture = ButtonTexture.MouseExit;
		}
		if (ButtonSounds.Mouse_Exit != null)
		{
			audio.clip = ButtonSounds.Mouse_Exit;
			audio.Play();
		}
	}
}
