/*
 * Serializable sliding settings with defaults; data only, no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorSliding
{
	public bool enabled = true;
	public float slidingSpeed = 15;
	public float sidewaysControl = 1;
	public float speedControl = 0.4f;

}
