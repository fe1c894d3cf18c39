/*
 * Moves a Rigidbody character from axis input plus on-screen controls, starting one second after
 * Start. Update reads input and turns the character; FixedUpdate builds a local velocity, with
 * forward from Run and vertical from jump, then writes it to the Rigidbody in world space. The
 * attacked flag is shared by jump, JumpInput and Attack_2, and jumpedWait clears it one second
 * later. Sounds are assigned on the lionAudioControl reached through GamePlay.PlayerVehicle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class LionControll : MonoBehaviour
{
    [System.Serializable]
    public class MoveSettings
    {
        /// <summary>
        /// Set by Move to forwardVel or backwardVel and zeroed by MoveEnd; Run multiplies the
        /// clamped input by it.
        /// </summary>
        public float currentVel;
        /// <summary>
        /// Added to forward speed: set to 0.1 on a grounded jump, reduced while airborne, zeroed on
        /// landing without jump input.
        /// </summary>
        public float jumpForwardVel;
        public float forwardVel = 12;               // Forward speed.
		public float backwardVel = 3;             // Backward speed.
		public float rotateVel = 100;               // Units a character will turn in a second.
		public float jumpvel = 1;
		public float distToGrounded = 0.1f;         // Distance threshold to check for.
		public LayerMask ground;                    // Layer for the ground.
    }

    public MoveSettings moveSetting = new MoveSettings();

    [System.Serializable]
    public class PhysSettings
    {
		public float downAccel = 0.75f;             // Downward acceleration constant.
    }
    
    public PhysSettings physSetting = new PhysSettings();

    [System.Serializable]
    public class InputSettings
    {
		/// <summary>
		/// Offsets written by the on-screen controls; GetInput adds them to the hardware axes.
		/// </summary>
		public float forwardAxis;
		public float turnAxis;
		public float jumpAxis;
		/// <summary>
		/// Dead zone that turn and forward input must exceed.
		/// </summary>
		public float inputDelay = 0.1f;
		// Axis constants.
		public string FORWARD_AXIS = "Vertical";
        public string TURN_AXIS = "Horizontal";
		public string JUMP_AXIS = "Jump";
    }

    public InputSettings inputSetting = new InputSettings();

    /// <summary>
    /// Kept in the character's local space until FixedUpdate converts it.
    /// </summary>
    Vector3 velocity = Vector3.zero;                // Actual velocity of the character.
	public Quaternion TargetRotation
	{
		get { return targetRotation; }
	}

	float dist = 0;
	Quaternion targetRotation;
	float forwardInput, turnInput, jumpInput;
	public float attacMode;
	Transform Lion;
	bool attacked = false;
	Rigidbody rBody;
	bool startControll = false;
	Transform LionSkin;
	Lion lion;
	private bool lionRun;
	public lionAudioControl lionaudiocontrol;
	bool Grounded()
	{
		// Casts a ray downward from the character for distToGrounded units, testing only the
		// ground layers.
		return Physics.Raycast(Lion.position, Vector3.down, moveSetting.distToGrounded, moveSetting.ground);
	}
	private void Start() {
		lionRun = false;
		attacMode = 0;
		startControll = false;
		StartCoroutine(startDelay());
	}
	private void Update() {
		if (!startControll)
			return;
		// Input is read as soon as control starts, even before GamePlay.GameStart allows turning.
		GetInput();
		if (!GamePlay.GameStart)
			return;
		turn();
	}
	private void FixedUpdate() {
		if (!startControll || !GamePlay.GameStart)
			return;
		Run();
		jump();
		// TransformDirection turns local forward and vertical speed into world space using the
		// character's current facing.
		rBody.velocity = Lion.TransformDirection(velocity);
	}
	private void setup() {
        attacked = false;
        if(Lion == null)
        {
            // The controlled body defaults to this object's parent; LionSkin, the child named
            // "Lion", supplies the animations.
            Lion = transform.parent.transform;
        }
		LionSkin = Lion.FindChild("Lion");
		if (Lion.GetComponent<Rigidbody>())
        {
			rBody = Lion.GetComponent<Rigidbody>();
        } else
        {
            Debug.LogError("The character needs a rigidbody.");
        }
		targetRotation = Lion.rotation;
		lion = transform.GetComponentInParent<Lion>();
	}
	void Run()
    {
		// Example: forwardInput 0.8, currentVel 12 and jumpForwardVel 0 give velocity.z 9.6;
		// keyboard plus touch at 1.5 clamps to 1, giving 12.
		if(Mathf.Abs(forwardInput) > inputSetting.inputDelay)
        {
            // Move
			velocity.z = moveSetting.currentVel * Mathf.Clamp(forwardInput, -1f, 1f) + moveSetting.jumpForwardVel;
			if (forwardInput > 0.5f) {
				if (!attacked) {
					if(!LionSkin.GetComponent<Animation>().IsPlaying("attack"))
						LionSkin.GetComponent<Animation>().CrossFade("run");
					// lionRun makes the looping run clip start once per run; it clears when input
					// drops to 0.5 or less.
					if (lionRun)
						return;
					lionRun = true;
					lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
					lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_3;
					lionaudiocontrol.lionAudioSource.loop = true;
					lionaudiocontrol.lionAudioSource.Play();
				}
			} 
			else
			{
				if (!attacked)
				{
					LionSkin.GetComponent<Animation>().CrossFade("run");
					lionRun = false;
				}
			}
        }
		else
        {
            // Zero out velocity, so that we don't slide.
			velocity.z = 0f+ moveSetting.jumpForwardVel;
			lionRun = false;
        }
    }

    void turn()
    {
		
		if (Mathf.Abs(turnInput) > inputSetting.inputDelay)
        {
			// Example: rotateVel 100, turnInput 0.5 and deltaTime 0.02 add 1 degree per frame
			// about the up axis.
			targetRotation *= Quaternion.AngleAxis(moveSetting.rotateVel * turnInput * Time.deltaTime, Vector3.up);
			// Turning with no forward input still plays the run animation and clears the audio
			// clip.
			if (forwardInput < inputSetting.inputDelay ) {
				if (!attacked) {
					LionSkin.GetComponent<Animation>().CrossFade("run");
					lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
					lionaudiocontrol.lionAudioSource.clip = null;
				}
			}
				
        }
		Lion.rotation = targetRotation;
    }

	void jump()
    {
		// attacked blocks other attacks until jumpedWait clears it one second later, also while
		// the attack is held.
		if (jumpInput > 0 && Grounded())
        {
			if (attacked)
				return;
			// Jump
			lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
			lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_2;
			lionaudiocontrol.lionAudioSource.loop = false;
			lionaudiocontrol.lionAudioSource.Play();
			LionSkin.GetComponent<Animation>().Play();
			LionSkin.GetComponent<Animation>().CrossFade("attack");
			attacked = true;
			moveSetting.jumpForwardVel = 0.1f;
			StartCoroutine(jumpedWait());
		}
		else if (jumpInput == 0 && Grounded())
        {
            // Reset the y velocity if we are grounded and we don't jump this frame.
			velocity.y = 0;
			moveSetting.jumpForwardVel = 0;
		}
		else
        {
            // Apply some downward force while we are midair.
			velocity.y -= physSetting.downAccel ;
			if(moveSetting.jumpForwardVel > 0)
				moveSetting.jumpForwardVel -= physSetting.downAccel;
			else
				moveSetting.jumpForwardVel = 0;
		}
    }
	/// <summary>
	/// Returns null for an empty array. Plain distances are compared; empty slots are passed over.
	/// </summary>
	Transform GetClosestEnemy(GameObject[] enemies)
	{

		Transform bestTarget = null;
		float closestDistance = Mathf.Infinity;
		Vector3 currentPosition = transform.position;
		foreach (GameObject potentialTarget in enemies)
		{
			if (potentialTarget == null)
				continue;
			dist = Vector3.Distance(potentialTarget.transform.position, currentPosition);
			if (dist< closestDistance) {
				bestTarget = potentialTarget.transform;
				closestDistance = dist;

			}
		}

		return bestTarget;
	}

	public void JumpInput(BaseEventData eventData)
    {
		if (!startControll)
			return;
		// When lion.attackReady is set, jumpAxis 1 lets jump() start the attack in FixedUpdate,
		// and JumpInputDone resets it.
		if (lion.attackReady)
        {
            inputSetting.jumpAxis = 1;
            lion.attackMode = 1;
            lion.attack();
        }
		else
        {
            // Otherwise a mode 2 attack plays at once with the first clip, and jumpedWait lifts
            // the block after one second.
            if(!attacked)
            {
                lion.attackMode = 2;
                lion.attack();
                attacked = true;
				lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
				lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_1;
				lionaudiocontrol.lionAudioSource.loop = false;
				lionaudiocontrol.lionAudioSource.Play();

				LionSkin.GetComponent<Animation>().CrossFade("attack");
				StartCoroutine(jumpedWait());
			}
        }
        
    }

    public void JumpInputDone(BaseEventData eventData)
    {
        inputSetting.jumpAxis = 0;
    }

	public void Attack_2(BaseEventData eventData) {
		if (!startControll)
			return;
		// Ignored while the attack animation is playing; otherwise this is the same mode 2 attack,
		// without sound.
		if (LionSkin.GetComponent<Animation>().IsPlaying("attack"))
			return;
		float dist = Vector3.Distance(GetClosestEnemy(GetComponent<GamePlay>().parkingArea).position, transform.position);
			if (!attacked) {
				lion.attackMode = 2;
				lion.attack();
				attacked = true;

				LionSkin.GetComponent<Animation>().CrossFade("attack");
				StartCoroutine(jumpedWait());
			}
	}

	public void Attack_2_done(BaseEventData eventData) {
	}

	void GetInput()
    {
		forwardInput = Input.GetAxis(inputSetting.FORWARD_AXIS) + inputSetting.forwardAxis;
		turnInput = Input.GetAxis(inputSetting.TURN_AXIS) + inputSetting.turnAxis;
		// Jump uses the raw axis, so the keyboard contributes exactly 0 or 1 before jumpAxis is
		// added.
		jumpInput = Input.GetAxisRaw(inputSetting.JUMP_AXIS) + inputSetting.jumpAxis;
    }

	/// <summary>
	/// Until this sets startControll and runs setup, Update, FixedUpdate, JumpInput and Attack_2
	/// return early.
	/// </summary>
	IEnumerator startDelay() {
		yield return new WaitForSeconds(1);
		startControll = true;
		setup();
	}

    public void Move(Vector2 move)
    {
        inputSetting.turnAxis = Input.GetAxis(inputSetting.TURN_AXIS) + move.x;
			// Stick input above -0.1 on y counts as forward at full magnitude: move (0.6, 0.8)
			// gives forwardAxis 1, currentVel 12 and turnAxis 0.6.
			if (move.y > -0.1f) {
				inputSetting.forwardAxis = Input.GetAxis(inputSetting.FORWARD_AXIS) + move.magnitude;
				moveSetting.currentVel = moveSetting.forwardVel;
			} else {
				// Example: move (0, -0.5) gives forwardAxis -0.5 and currentVel 3, so Run sets
				// velocity.z to -1.5.
				inputSetting.forwardAxis = Input.GetAxis(inputSetting.FORWARD_AXIS) + move.y;
				moveSetting.currentVel = moveSetting.backwardVel;
			}
    }

    public void MoveEnd()
    {
		
        // Clearing the offsets and speed lets Run's dead zone zero forward velocity on the next
        // physics step.
        inputSetting.forwardAxis = 0;
        inputSetting.turnAxis = 0;
		moveSetting.currentVel = 0;
		LionSkin.GetComponent<Animation>().CrossFade("ideal");
		lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
		lionaudiocontrol.lionAudioSource.clip = null;

	}
	IEnumerator jumpedWait() {
		yield return new WaitForSeconds(1);
		// Each coroutine clears the flag on its own, one second after its attack started.
		attacked = false;
	}
}
