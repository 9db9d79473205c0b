/*
 * Keeps a menu figure animating: when nothing plays it falls back to stand_menu, and it
 * cross-fades over 0.3 s into Movement when that clip isn't playing, unless Movement is die.
 */
using UnityEngine;

[System.Serializable]
public class SkeltonChr : MonoBehaviour{
	
	public string Movement = "stand_menu";
	public Transform Board;
	
	public void Update()
	{
		if(!transform.animation.isPlaying && Movement != "die")
			Movement = "stand_menu";
		if(!transform.animation.IsPlaying(Movement) && Movement != "die")
			transform.animation.CrossFade(Movement, 0.3f);
		
	}
	
}
