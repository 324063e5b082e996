using UnityEngine;

public enum ActionSet { MELEE, RANGED };

/// <summary>
/// Keypad-driven opponent. As with the player, every timer counts Update frames.
/// </summary>
public class RobotInput : MonoBehaviour {

	//Visible Variables
	private CombatLogic combatLogic;
	private PlayerInput playerInput;
	public playerState currentRobotState = playerState.IDLE;
	public playerPosition currentRobotPos = playerPosition.RIGHT;
	private ActionSet currentActionSet = ActionSet.RANGED;
	public float robotHealth = 100;
	private float robotSpeed = 0.08f;
	private int robotMoveDuration = 50;
	private bool canMove = true;
	private int returnToIdleTimer = 100;
	private bool canSwitch = true;
	private int canSwitchCD = 30;
	private int dodgeDuration = 80;
	private int blockDuration = 80;
	private int switchTimer;
	private int switchDuration = 5;
	private int meleeCooldown = 60;
	private int meleeCDTimer;
	private bool canAttMelee = true;
	private int damageDuration = 20;
	private int attackDuration = 20;
	private int shootDuration = 50;
	private AudioController audioscript;
	public GameObject shotPrefab;
	public Texture2D inactiveSet;
	public Texture2D activeSet;
	public Sprite rangeSet;
	public Sprite meleeSet;
	private GameObject stanceSpriteObj;
	private GameObject stanceTextObj;
	public GUISkin guiSkinRobot;

	private int robotMoveCooldown;
	public Animator anim;
	private int canSwitchTimer;

	//private
	private Vector3 robotPosLeft;
	private Vector3 robotPosRight;
	private Vector3 robotPosMiddle;

	// BOOLS  - controls the robots gradual movements because gradual transform movements can only be done inside void update
	private bool leftToMiddle = false; 
	private bool middleToRight = false; 
	private bool rightToMiddle = false; 
	private bool middleToLeft = false;

	// Use this for initialization
	void Start () {
		combatLogic = GameObject.Find ("GameLogic").GetComponent<CombatLogic>();
		playerInput = GameObject.Find ("Player").GetComponent<PlayerInput>();
		robotPosLeft = GameObject.Find ("RobotPosLeft").transform.position;
		robotPosRight = GameObject.Find ("RobotPosRight").transform.position;
		robotPosMiddle = GameObject.Find ("RobotPosMiddle").transform.position;
		// currentRobotPos defaults to RIGHT to match this starting spot.
		transform.position = robotPosRight;
		anim = GameObject.Find ("RobotModel").GetComponent<Animator>();
		audioscript = GameObject.Find ("GameLogic").GetComponent<AudioController>();
		stanceSpriteObj = GameObject.Find ("Stance");
		stanceTextObj = GameObject.Find ("StanceText");

} // End of function Start

	// Update is called once per frame
	void Update () {
		if (!combatLogic.gameOver) {
			GradualMovement ();
			GetInput ();
		}
		ManageCooldowns ();
		StateMachine ();
	} // End of Update function

	/// <summary>
	/// BLOCK and DODGE share the "dodge" flag, and SHOOTING shares "attack" with ATTACKING. The
	/// stance flags are rewritten every frame, so exactly one of them is true.
	/// </summary>
	void StateMachine() {
		switch (currentRobotState) {
		case playerState.BLOCK:
			anim.SetBool ("dodge", true);
			break;
		case playerState.DODGE:
			anim.SetBool ("dodge", true);
			break;
		case playerState.IDLE:
			anim.SetBool ("dodge", false);
			anim.SetBool ("damage", false);
			anim.SetBool ("attack", false);
			break;
		case playerState.DAMAGED:
			anim.SetBool ("damage", true);
			break;
		case playerState.ATTACKING:
			anim.SetBool ("attack", true);
			break;
		case playerState.SHOOTING:
			anim.SetBool ("attack", true);
			break;
		}
		switch (currentActionSet) {
		case ActionSet.MELEE:
			anim.SetBool ("meleeState", true);
			anim.SetBool ("rangeState", false);
			break;
		case ActionSet.RANGED:
			anim.SetBool ("rangeState", true);
			anim.SetBool ("meleeState", false);
			break;
		}
	}

	void GetInput() { // this function gets the input from the user and processes some other functions.
		if(Input.GetKeyDown(KeyCode.Keypad4)) {
			MoveRobot ("left");
		}
		// Check input for right key
		if(Input.GetKeyDown(KeyCode.Keypad6)) {
			MoveRobot ("right");
		}
		// Both stance keys share canSwitch, so if 1 and 3 are pressed in the same frame only melee
		// takes effect. Picking the current stance again still spends the 30-frame cooldown.
		if(Input.GetKeyDown(KeyCode.Keypad1) && canSwitch == true) { // change the controls
			canSwitchTimer = canSwitchCD; // cooldown for switching
			canSwitch = false;
			currentActionSet = ActionSet.MELEE;
			switchTimer = switchDuration;
			audioscript.SwitchRobot ();
			stanceSpriteObj.GetComponent<SpriteRenderer> ().sprite = meleeSet;
			stanceTextObj.GetComponent<TextMesh> ().text = "Melee";
		} 
		if (Input.GetKeyDown (KeyCode.Keypad3) && canSwitch == true) { // change the controls
			canSwitchTimer = canSwitchCD; // cooldown for switching
			canSwitch = false;
			currentActionSet = ActionSet.RANGED;
			switchTimer = switchDuration;
			audioscript.SwitchRobot ();
			stanceSpriteObj.GetComponent<SpriteRenderer> ().sprite = rangeSet;
			stanceTextObj.GetComponent<TextMesh> ().text = "Ranged";
		}
		if (Input.GetKeyDown (KeyCode.Keypad8)) { // key for Defend/dodge
			if (currentActionSet == ActionSet.MELEE) { // Defend state(melee)
				// Switched off and back on so each block enables the dodge particle afresh.
				transform.FindChild ("ParticleRobotDodge").gameObject.SetActive (false);
				currentRobotState = playerState.BLOCK; 
				returnToIdleTimer = blockDuration;
				audioscript.DodgeRobot ();
				transform.FindChild ("ParticleRobotDodge").gameObject.SetActive (true);
			}
			else if (currentActionSet == ActionSet.RANGED) { // Dodge state(ranged)
				currentRobotState = playerState.DODGE;
				audioscript.DodgeRobot ();
				returnToIdleTimer = dodgeDuration;
			}
		}
		if (Input.GetKeyDown (KeyCode.Keypad5)) { // key for attack
			// Melee is limited to one hit per 60 frames. No cooldown is applied here to ranged
			// shots.
			if (currentActionSet == ActionSet.MELEE) { // attack state(melee)
				if (canAttMelee == true) {
					combatLogic.RobotAttack ();
					canAttMelee = false; // disable attack melee
					meleeCDTimer = meleeCooldown; // set the cooldown of melee.
				}
			}
			else if (currentActionSet == ActionSet.RANGED) { // attack state(shooting)
				combatLogic.RobotShoot();
			}
		}
	} // End of GetInput function

	/// <summary>
	/// Unlike the player, currentRobotPos is set to the destination as the move starts, so the
	/// player's blocking checks see the target slot during travel. Moves are refused for 50 frames
	/// after each accepted one.
	/// </summary>
	public void MoveRobot(string direction) {
		switch (currentRobotPos) { // where is the robot and what direction does it want to go?
		case playerPosition.LEFT:
			if (direction == "right" && canMove == true) { // // Condition for an allowed movement
				leftToMiddle = true;
				currentRobotPos = playerPosition.MIDDLE; // Allow the robot to go to middle.
				canMove = false; // You would not want the robot to move too fast. This disables the robot from moving again.
				audioscript.MoveRobot();
				anim.SetBool ("move", true);
				robotMoveCooldown = robotMoveDuration; // Allow the robot to move after a set amount of time.
			}
			break;
		case playerPosition.MIDDLE:
			if (direction == "right" && canMove == true) { // Condition for an allowed movement
				middleToRight = true;
				currentRobotPos = playerPosition.RIGHT; // // Allow the robot to go to right.
				anim.SetBool ("move", true);
				canMove = false; // You would not want the robot to move too fast. This disables the robot from moving again.
				audioscript.MoveRobot();
				robotMoveCooldown = robotMoveDuration; // Allow the robot to move after a set amount of time.
			} 
			else if (direction == "left" && playerInput.currentPlayerPos != playerPosition.MIDDLE && canMove == true) { // // Condition for an allowed movement
				middleToLeft = true;
				currentRobotPos = playerPosition.LEFT; // Allow the robot to go to left.
				anim.SetBool ("move", true);
				canMove = false; // You would not want the robot to move too fast. This disables the robot from moving again.
				audioscript.MoveRobot();
				robotMoveCooldown = robotMoveDuration; // Allow the robot to move after a set amount of time.
			}
			break;
		case playerPosition.RIGHT: // Condition for an allowed movement
			if (direction == "left" && playerInput.currentPlayerPos != playerPosition.RIGHT && canMove == true) {
				rightToMiddle = true;
				currentRobotPos = playerPosition.MIDDLE; // Allow the robot to go to middle.
				anim.SetBool ("move", true);
				canMove = false; // You would not want the robot to move too fast. This disables the robot from moving again.
				audioscript.MoveRobot();
				robotMoveCooldown = robotMoveDuration; // Allow the robot to move after a set amount of time.
			}
			break;
		default:
			break;
		}
	} // End of MoveRobot function

	/// <summary>
	/// The melee and switch timers only count down while locked, and each unlocks at or below zero.
	/// meleeCDTimer starts at 0, so melee is ready on the first frame.
	/// </summary>
	void ManageCooldowns() {  // Everything here determines the cooldowns of all the actions.
		if (canAttMelee == false) {
			meleeCDTimer--; // Reduce the melee cooldown timer
		} 
		if (meleeCDTimer <= 0) {
			canAttMelee = true; // will allow melee when melee cooldown timer is finished.
		}
		if (canSwitch == false) {
			canSwitchTimer--; // Reduce the switch cooldown timer
		} 
		if (canSwitchTimer <= 0) { // Allow the robot to switch controls when the switch cooldown timer is finished.
			canSwitch = true;
		}
		// These count down without limit; only the zero threshold matters.
		returnToIdleTimer--;
		robotMoveCooldown--;
		switchTimer--;
		if (returnToIdleTimer <= 0) { //If it is time to return to its idle state, return back to it.
			currentRobotState = playerState.IDLE;
		}
		// At 0.08 per frame, 50 frames cover 4 units of travel.
		if (robotMoveCooldown <= 0) { // Allow the robot to move if its robot movement timer is finished.
			canMove = true;
		}
	}

	void GradualMovement() {
		if (leftToMiddle == true) {
			transform.position = Vector3.MoveTowards (transform.position, robotPosMiddle, robotSpeed);
			if (transform.position == robotPosMiddle) {
				leftToMiddle = false; // stop the movement once at middle
				currentRobotPos = playerPosition.MIDDLE; // set current robot pos to middle
				anim.SetBool ("move", false);
			}
		}
		if (rightToMiddle == true) {
			transform.position = Vector3.MoveTowards (transform.position, robotPosMiddle, robotSpeed);
			if (transform.position == robotPosMiddle) {
				rightToMiddle = false;
				anim.SetBool ("move", false);
				currentRobotPos = playerPosition.MIDDLE;
			}
		}
		if (middleToLeft == true) {
			transform.position = Vector3.MoveTowards(transform.position,robotPosLeft,robotSpeed);
			if(transform.position == robotPosLeft) {
				middleToLeft = false;
				currentRobotPos = playerPosition.LEFT;
				anim.SetBool ("move", false);
			}
		}
		if (middleToRight == true) {
			transform.position = Vector3.MoveTowards(transform.position, robotPosRight, robotSpeed);
			if(transform.position == robotPosRight) {
				middleToRight = false;
				anim.SetBool ("move", false);
				currentRobotPos = playerPosition.RIGHT;
			}
		}
	}
	/// <summary>
	/// Only "ShotPlayer" hits count; the shot is not destroyed here.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.tag == "ShotPlayer") { // If the robot got hit.
			combatLogic.RobotGetShot();
		}
	}
	/// <summary>
	/// Switched off then on so each hit enables the particle object afresh.
	/// </summary>
	public void GetDamagedAni() {  // Get the animation for when the Robot gets damaged.
		transform.FindChild ("ParticleDamage").gameObject.SetActive (false);
		returnToIdleTimer = damageDuration; // How long will it take to return to idle?
		currentRobotState = playerState.DAMAGED; // Change the state to damaged.
		audioscript.HitRobot ();
		transform.FindChild ("ParticleDamage").gameObject.SetActive (true);
	}

	public void ShootAni() {  // Get the animation for when the Robot shoots.
		returnToIdleTimer = shootDuration; // set the return to idle timer.
		currentRobotState = playerState.SHOOTING; // set current state to shooting
	}

	public void AttackAni() {  // Get the animation for when the Robot attacks.
		returnToIdleTimer = attackDuration; // set the idle timer.
		currentRobotState = playerState.ATTACKING; // set the current state to attacking.
	}
}
