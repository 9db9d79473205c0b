/*
 * Serializable holder for the clips a button plays on mouse enter, exit, down and up.
 */
using UnityEngine;

[System.Serializable]
public class Button_Sounds {
    public AudioClip Mouse_Enter;
    public AudioClip Mouse_Exit;
    public AudioClip Mouse_Down;
    public AudioClip Mouse_Up;

}
