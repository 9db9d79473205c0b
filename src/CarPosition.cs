/*
 * Each frame turns this object smoothly toward the object named MainCar, blending about five times
 * frame time per frame, then zeroes the rotation's x and z components.
 */
using System;
using UnityEngine;

[Serializable]
public class CarPosition : MonoBehaviour
{
	public CarPosition()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		var dir = GameObject.Find("MainCar").transform.position - transform.position;
		Quaternion rotation = Quaternion.LookRotation(dir, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5);
		var rot = transform.rotation; rot.x = 0; transform.rotation = rot;
		rot = transform.rotation; rot.z = 0; transform.rotation = rot;
	}

	public virtual void Main()
	{
	}
}
