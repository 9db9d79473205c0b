/*
 * Serializable holder for the textures a button shows on mouse enter, exit, down and up.
 */
using UnityEngine;

[System.Serializable]
public class Button_Texture {
    public Texture2D MouseEnter;
    public Texture2D MouseExit;
    public Texture2D MouseDown;
    public Texture2D MouseUp;
}
