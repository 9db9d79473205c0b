using System;
using UnityEngine;

/// <summary>
/// Keeps a character on the ground: each frame its controller is moved down by gravity, so a
/// character off the ground falls and one on it is grounded for its own moves.
/// </summary>
[Serializable]
[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public CharacterMotorSliding sliding = new CharacterMotorSliding();
	public float gravity = 20;
	private float fallSpeed;

	public virtual void Update()
	{
		CharacterController controller = (CharacterController) GetComponent(typeof (CharacterController));
		fallSpeed += gravity * Time.deltaTime;
		controller.Move(Vector3.up * -fallSpeed * Time.deltaTime);
		if (controller.isGrounded) fallSpeed = 0;
	}
}
