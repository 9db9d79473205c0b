/*
 * Serializable inspector settings: a flag to shift a button and a Y step, 0.005 by default.
 */
using UnityEngine;

[System.Serializable]
public class Button_Position {
    
    public bool ChangePosition;
    public float Y = .005f;

}
