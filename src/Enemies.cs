/*
 * Drives a melee enemy that plays an intro, then each frame chooses an animation by its distance
 * to the object named Player and whether it was hit. Update gates everything on RiseUp, the shared
 * Soilder_1Movments.StopGame flag and Life. Attack picks between running, walking, waiting on
 * AttackTimer and striking, and calls MoveCharacter to steer the CharacterController.
 * DoThisAnimation is the shared state: branches write it and Update cross-fades to it at the end
 * of the frame. ChangPlayerAnimation applies damage to the shared player life and health text.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterMotor))]
[RequireComponent(typeof(AudioSource))]
public class Enemies : MonoBehaviour
{
	public Transform Target;
	public Transform DestroyCharacter;
	public int Life = 10;
	public int WaitPlayertoBackDistance = 30;
	public int OutAttackRange = 15;
	public float AttackDistance = 2.5f;
	public int TimeToStatrAttacking = 50;
	private int AttackTimer;
	public Character_Animations CharacterAnimations = new Character_Animations();
	public int MovingSpeed = 10;
	public int RotationSpeed = 20;
	public Vector3 MovingToThePosition = Vector3.zero;
	public string DoThisAnimation = "stand";
	private Vector3 MovingDirection;
	public bool GetHited;
	private bool Moving;
	public bool RiseUp = true;
	public int MovingAferHit = -10;

	public bool Died; 
	
	//Sounds
	public AudioClip Attack1Sound;
	public AudioClip HittedSound;
	public AudioClip WalkSound;
	public AudioClip RiseSound;
	public AudioClip Voice_1;
	public AudioClip Voice_2;
	public AudioClip Voice_3;

	private bool FirstIntro;
	private bool RunThenAttack;

	public Enemies()
	{
		AttackTimer = TimeToStatrAttacking;
	}

	public virtual void Awake()
	{
		Target = GameObject.Find("Player").transform;
		// With int arguments the upper bound is excluded, so RandomSound is 1, 2 or 3 and exactly
		// one voice clip goes to the objSkeleton child.
		var RandomSound = UnityEngine.Random.Range(1, 4);
		if (RandomSound == 1) transform.Find("objSkeleton").audio.clip = Voice_1;
		else if (RandomSound == 2) transform.Find("objSkeleton").audio.clip = Voice_2;
		else if (RandomSound == 3) transform.Find("objSkeleton").audio.clip = Voice_3;
		if (RiseSound != null)
		{
			audio.clip = RiseSound;
			audio.Play();
		}
	}

	public virtual void Update()
	{
		// Falling below y = -100 removes the enemy at once, skipping the death sequence.
		if (transform.position.y < -100) Destroy(gameObject);
		// While RiseUp is true only the intro runs; the else branch clears it once the intro clip
		// nears its end.
		if (!RiseUp)
		{
			//if the game is running and the enemy is alive
			if (!Soilder_1Movments.StopGame && Life > 0)
			{
				//If animations are stopped and there isnt a new animation -> play stand animtion
				if (!transform.animation.isPlaying) DoThisAnimation = CharacterAnimations.Stand;

			    // At 30 or more (default) and not hit, the enemy stands; closer, with player life
			    // above zero, Attack drives it; a hit overrides both.
			    if (!GetHited && Vector3.Distance(transform.position, Target.position) >= WaitPlayertoBackDistance) DoThisAnimation = CharacterAnimations.Stand;
			    else if(Vector3.Distance(transform.position, Target.position) < WaitPlayertoBackDistance && !GetHited && Soilder_1Movments.Life > 0)Attack();
			    else if (GetHited)
				{
					if (DoThisAnimation == CharacterAnimations.Hited)
					{
						transform.animation.Play(DoThisAnimation);
					}
					// Hited clears GetHited after 0.3 s; a new Invoke is queued every frame while
					// GetHited stays true.
					Invoke("Hited", 0.3F);
				}


				// Only place the chosen name reaches the Animation component; the check avoids
				// restarting a clip already playing.
				if (!transform.animation.IsPlaying(DoThisAnimation)) transform.animation.CrossFade(DoThisAnimation, 0.2F);
			} //Enemy is dead 
			else if (Life <= 0 && !Died)
			{
				// Died guards this branch so the death clip, controller disable and 0.3 sink
				// happen once; removal follows 5 s later.
				transform.animation.Play(CharacterAnimations.Die);
				((CharacterController) transform.GetComponent(typeof (CharacterController))).enabled = false;
				var pos = transform.position; pos.y -= 0.3F;
				transform.position = pos;
				Invoke("Destroy",5);
				Died = true;
			}
		}
		else
		{
			if (!transform.animation.IsPlaying(CharacterAnimations.Intro)) transform.animation.Play(CharacterAnimations.Intro);
			// E.g. a 2 s intro ends once playback time passes 1.98.
			if (animation[CharacterAnimations.Intro].time > (animation[CharacterAnimations.Intro].length - 0.02F)) RiseUp = false;
		}
	}

	public virtual void Destroy()
	{
		Destroy(transform.gameObject);
	}

	public virtual void ChangPlayerAnimation(String DoTheAnimation)
	{
		// Damage lands only within AttackDistance (2.5 by default).
		if (!(Vector3.Distance(transform.position, Target.position) >= AttackDistance))
		{
			// Needs the clip past 0.5 s and Hitting clear; setting Hitting blocks repeat hits
			// while it stays true.
			if ((animation[DoTheAnimation].time > 0.5F && !Soilder_1Movments.Hitting))
			{
				Soilder_1Movments.Hitting = true;
				DoTheAnimation = string.Empty;
				AttackTimer = TimeToStatrAttacking;
				// Each landed strike removes 15 life; a negative total shows as 0.
				Soilder_1Movments.Life -= 15;
				if (Soilder_1Movments.Life < 0) GameObject.Find("Player_Health").guiText.text = ("0");
				else GameObject.Find("Player_Health").guiText.text = Soilder_1Movments.Life.ToString();

			}
			
		}
	}


	public virtual void Attack()
	{
		// After leaving OutAttackRange the enemy runs at MovingSpeed + 5 (15 by default) until
		// within AttackDistance, then strikes at once.
		if (RunThenAttack && DoThisAnimation != CharacterAnimations.Hited)
		{
			MovingDirection = Target.position;
			DoThisAnimation = CharacterAnimations.Run;
			MoveCharacter(MovingSpeed + 5);
			if (Vector3.Distance(transform.position, Target.position) > AttackDistance || DoThisAnimation == CharacterAnimations.Attack)
			{
			}
			else
			{
				if (Attack1Sound != null)
				{
					audio.clip = Attack1Sound;
					audio.Play();
				}
				DoThisAnimation = CharacterAnimations.Attack;
				RunThenAttack = false;
				ChangPlayerAnimation(DoThisAnimation);
			}
		}
		if (!RunThenAttack)
		{
			if (Vector3.Distance(transform.position, Target.position) > OutAttackRange) RunThenAttack = true;
			else
			{
				// Walks toward the player while farther than AttackDistance, unless already
				// running or attacking.
				if (DoThisAnimation != CharacterAnimations.Run && (Vector3.Distance(transform.position, Target.position) > AttackDistance && DoThisAnimation != CharacterAnimations.Attack))
				{
					MovingDirection = Target.position;
					DoThisAnimation = CharacterAnimations.Walk;
					MoveCharacter(MovingSpeed);
					if (!transform.Find("objSkeleton").audio.isPlaying) transform.Find("objSkeleton").audio.Play();
				}
				else
				{
					// Arriving from a run zeroes the timer so the strike is not delayed.
					if (DoThisAnimation == CharacterAnimations.Run) AttackTimer = 0;
					transform.LookAt(Target);
					var rot = transform.rotation; rot.x = 0; transform.rotation = rot;
					rot = transform.rotation; rot.z = 0; transform.rotation = rot;
					// Counts down once per call; from 50 the enemy stands for 50 frames before
					// attacking.
					if (AttackTimer > 0)
					{
						AttackTimer -= 1;
						if (DoThisAnimation != CharacterAnimations.Attack) DoThisAnimation = CharacterAnimations.Stand;
					}
					else
					{
						if (Attack1Sound != null)
						{
							audio.clip = Attack1Sound;
							audio.Play();
						}
						DoThisAnimation = CharacterAnimations.Attack;
						ChangPlayerAnimation(DoThisAnimation);
					}
				}
			}
		}
	}

	public virtual void Hited()
	{
		GetHited = false;
	}

	public virtual void MoveCharacter(int Speed)
	{
		CharacterController controller = (CharacterController) GetComponent(typeof (CharacterController));
		// Turning and moving happen only while grounded.
		if (controller.isGrounded)
		{
			var dir = MovingDirection;
			Quaternion rotation = Quaternion.LookRotation(dir - transform.position, Vector3.up);
			// E.g. 20 × 0.02 s gives 0.4 of the remaining turn per frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * RotationSpeed);
			var rot = transform.rotation; rot.x = 0; transform.rotation = rot;
			rot = transform.rotation; rot.z = 0; transform.rotation = rot;
			if (WalkSound != null)
			{
				if (!audio.isPlaying)
				{
					audio.clip = WalkSound;
					audio.Play();
				}
			}
			// Moves along the facing direction, so paths curve while the enemy turns.
			controller.Move(transform.forward * Time.deltaTime * Speed);
			if (Vector3.Distance(transform.position, MovingDirection) < 0.5F) Moving = false;
		}
	}

	public virtual void Main()
	{
	}
}
