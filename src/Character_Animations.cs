/*
 * Serializable set of animation clip names, empty by default, that Enemies passes by name to Play
 * and CrossFade.
 */
using System;
using UnityEngine;

[Serializable]
public class Character_Animations
{
	public string Intro = string.Empty;
	public string Stand = string.Empty;
	public string Idle = string.Empty;
	public string Walk = string.Empty;
	public string Run  = string.Empty;
	public string Attack  = string.Empty;
	public string Hited  = string.Empty;
	public string Die = string.Empty;


}
