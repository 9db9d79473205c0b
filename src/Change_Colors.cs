/*
 * Serializable color settings: a Change flag and RGB parts, each 0.6 by default.
 */
using UnityEngine;

[System.Serializable]
public class Change_Colors {
    public bool Change;
    
    //RGB of color
    public float R = 0.6f;
    public float G = 0.6f;
    public float B = 0.6f;


}
