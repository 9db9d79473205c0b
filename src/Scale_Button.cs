/*
 * Serializable scaling settings: a flag, a maximum of 0.1 and a step of 0.005 by default.
 */
using UnityEngine;

[System.Serializable]
public class Scale_Button {
    
    public bool Scale;
    public float MaxScale = .1f;
    public float ScaledValue = .005f;

}
