/*
 * Turns this object with the mouse only while ItemSelect.StopGame is false. MouseXAndY adds up and
 * clamps both axes, then sets local Euler angles. MouseX turns freely about the Y axis. MouseY
 * only tilts, keeping the current yaw. Start freezes rigidbody rotation so physics does not fight
 * these turns.
 */
using UnityEngine;

[System.Serializable]
public class MouseLook_menu : MonoBehaviour {
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;

	public float rotationX = 0F;
	public float rotationY = 0F;
	
	public void Update ()
	{
		if(!ItemSelect.StopGame)
		{
			if (axes == RotationAxes.MouseXAndY)
			{
				rotationX += Input.GetAxis("Mouse X") * sensitivityX;
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);

				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				// Y is negated because a positive X angle pitches down, so moving the mouse up
				// tilts the view up.
				transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
			}
			else if (axes == RotationAxes.MouseX)
			{
				transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
			}
			else
			{
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
			}
		}
	}
	
	public void Start ()
	{
		// Make the rigid body not change rotation
    	if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
}

/// <summary>
/// Chooses which branch of Update turns the object.
/// </summary>
public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
