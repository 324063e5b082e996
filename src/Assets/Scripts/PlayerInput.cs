using UnityEngine;

public enum playerState {DODGE, BLOCK, IDLE, DAMAGED, ATTACKING, SHOOTING}
public enum playerPosition {LEFT,MIDDLE,RIGHT}

/// <summary>
/// Drives the player from typed words. Every timer here counts Update frames, not seconds: at 60
/// frames per second a duration of 30 lasts half a second.
/// </summary>
public class PlayerInput : MonoBehaviour {

	//visible variables
	public playerState currentPlayerState = playerState.IDLE;
	private string playerInput = string.Empty;
	private string speechBubbleText;
	private float playerSpeed = 0.08f;
	public float playerHealth = 100;
	private AudioController audioscript;
	public playerPosition currentPlayerPos;
	private int returnToIdleTimer = 100;
	private int dodgeDuration = 30;
	private int blockDuration = 30;
	private int damageDuration = 30;
	private int attackDuration = 30;
	private int shootDuration = 30;
	private CombatLogic combatLogic;
	private int bubbleTimer;
	private int bubbleDuration = 100;
	private GameObject speechBubble;
	private RobotInput robotInput;
	public GameObject shotPrefab;
	public Animator anim;
	public GUISkin guiSkinPlayer;

	//private
	private Vector3 playerPosLeft;
	private Vector3 playerPosRight;
	private Vector3 playerPosMiddle;

	// BOOLS  - controls the player's gradual movements because gradual transform movements can only be done inside void update
	private bool leftToMiddle = false; 
	private bool middleToRight = false; 
	private bool rightToMiddle = false; 
	private bool middleToLeft = false;

	/// <summary>
	/// Each named scene object must exist, or Find returns null and the first use throws. Slot
	/// positions are read once, so moving a marker after Start has no effect.
	/// </summary>
	void Start () //obtains the positions of each object (so that bugs like robots moving inside the player do not occur even if one of the objects were moved, they error corrects automatically)
	{ 
		playerPosLeft = GameObject.Find ("PlayerPosLeft").transform.position;
		playerPosRight = GameObject.Find ("PlayerPosRight").transform.position;
		playerPosMiddle = GameObject.Find ("PlayerPosMiddle").transform.position;
		anim = GameObject.Find ("PlayerModel").GetComponent<Animator>();
		audioscript = GameObject.Find ("GameLogic").GetComponent<AudioController>();
		combatLogic = GameObject.Find ("GameLogic").GetComponent<CombatLogic>();
		robotInput = GameObject.Find ("Robot").GetComponent<RobotInput>();
		speechBubble = GameObject.Find ("SpeechBubble");
		// Hidden until the first message. DisplaySpeechBubble turns it on and ManageCooldowns
		// turns it off again.
		speechBubble.GetComponent<MeshRenderer>().enabled = false;

		// currentPlayerPos defaults to LEFT but is public, so an Inspector value other than LEFT
		// would not match this starting spot.
		transform.position = playerPosLeft;
	}
	
	/// <summary>
	/// Cooldowns and the state machine keep running after game over, so the state still falls back
	/// to IDLE and the bubble still hides.
	/// </summary>
	void Update ()
	{
		if (!combatLogic.gameOver) {
			GetInputString ();
			GradualMovement ();
			DisplayText ();
		}
		ManageCooldowns ();
		StateMachine ();
	} // End of update function

	/// <summary>
	/// Once returnToIdleTimer reaches zero, the state is forced to IDLE every frame. Any code that
	/// sets a state must also set the timer, or the change is undone on the next frame.
	/// </summary>
	void ManageCooldowns() {
		returnToIdleTimer--;
		bubbleTimer--;
		if (returnToIdleTimer <= 0) {
			currentPlayerState = playerState.IDLE;
		}
		if (bubbleTimer <= 0) {
			speechBubble.GetComponent<MeshRenderer> ().enabled = false;
		}
	}

	/// <summary>
	/// Only IDLE clears animator flags. Every other state sets just its own flag, so flags drop
	/// only when the timer returns the state to IDLE.
	/// </summary>
	void StateMachine() {
		switch (currentPlayerState) {
		case playerState.BLOCK:
			anim.SetBool ("block", true);
			break;
		case playerState.DODGE:
			anim.SetBool ("dodge", true);
			break;
		case playerState.IDLE:
			anim.SetBool ("dodge", false);
			anim.SetBool ("block", false);
			anim.SetBool ("damage", false);
			anim.SetBool ("attack", false);
			anim.SetBool ("shoot", false);
			break;
		case playerState.DAMAGED:
			anim.SetBool ("damage", true);
			break;
		case playerState.ATTACKING:
			anim.SetBool ("attack", true);
			break;
		case playerState.SHOOTING:
			anim.SetBool ("shoot", true);
			break;
		}
	}

	void GetInputString () { // gets the player string and processes the commands
		// Input.inputString holds only the characters typed this frame. Several can arrive at
		// once, and they are handled in order.
		foreach (char nextKey in Input.inputString) {
			// if the player hits backspace, erase a character
			if (nextKey == "\b"[0]) {
				if (playerInput.Length != 0) {
					playerInput	= playerInput.Substring (0,playerInput.Length - 1);
				}
			}
			// if the player hits enter
			else if (nextKey == "\n"[0] || nextKey == "\r"[0]) {
				// Enter on an empty buffer still runs the command, which falls to the default
				// reply.
				ProcessPlayerCommand();
			}
			// if its a letter and not over 10 characters in length
			else if (nextKey >96 && nextKey < 123 && playerInput.Length < 10) {
				playerInput += nextKey;
			}
		}
	} // End of GetInputString function

	void ProcessPlayerCommand () { 
		
		switch (playerInput) { // Check the player input                                              
		case "forward":
			MovePlayer ("right", 2);
			break;
		case "right":
			MovePlayer ("right", 1);
			break;
		case "backward":
			MovePlayer ("left", 2);
			break;
		case "left":
			MovePlayer ("left", 1);
			break;
		case "dodge":
			currentPlayerState = playerState.DODGE;
			returnToIdleTimer = dodgeDuration;
			audioscript.DodgePlayer ();
			break;
		case "evade":
			currentPlayerState = playerState.DODGE;
			returnToIdleTimer = dodgeDuration;
			audioscript.DodgePlayer ();
			break;
		case "duck":
			currentPlayerState = playerState.DODGE;
			returnToIdleTimer = dodgeDuration;
			audioscript.DodgePlayer ();
			break;
		case "block":
			currentPlayerState = playerState.BLOCK;
			returnToIdleTimer = blockDuration;
			audioscript.DodgePlayer ();
			break;
		case "defend":
			currentPlayerState = playerState.BLOCK;
			returnToIdleTimer = blockDuration;
			audioscript.DodgePlayer ();
			break;
		case "parry":
			currentPlayerState = playerState.BLOCK;
			returnToIdleTimer = blockDuration;
			audioscript.DodgePlayer ();
			break;
		case "shoot":
			combatLogic.PlayerShoot ();
			break;
		case "pistol":
			combatLogic.PlayerShoot ();
			break;
		case "bullet":
			combatLogic.PlayerShoot ();
			break;
		case "attack":
			combatLogic.PlayerAttack ();
			break;
		case "sword":
			combatLogic.PlayerAttack ();
			break;
		case "melee":
			combatLogic.PlayerAttack ();
			break;
		case "doge":
			 DisplaySpeechBubble ("Wow. Much Fail. \nVery Typing.");
			break;
		case "hello":
			DisplaySpeechBubble ("We shall fight, \nnot exchange pleasantries!");
			break;
		case "fuck":
			DisplaySpeechBubble ("Watch your tongue!");
			break;
		case "shit":
			DisplaySpeechBubble ("This is no time \nfor profanities!");
			break;
		default: 
			// DisplaySpeechBubble spots this case by comparing its argument with playerInput, so
			// it must run before the buffer is cleared below.
			DisplaySpeechBubble (playerInput);
			break;
		}
		playerInput = string.Empty; // Reset the playerInput to an empty string
	} // End of void ProcessPlayerCommand ( void )


	/// <summary>
	/// Only starts a move by setting a travel flag. GradualMovement moves the body and updates
	/// currentPlayerPos on arrival, so until then a new command is judged from the starting slot.
	/// </summary>
	public void MovePlayer(string direction, int factor) {
		
		switch (currentPlayerPos) { // If the player is at the left
		case playerPosition.LEFT:
			if (direction == "right") { // If the player wants to move right
				if(robotInput.currentRobotPos != playerPosition.LEFT) { // Only let the player move if the robot isnt in the way.
					audioscript.MovePlayer (); // Play the audio
					leftToMiddle = true; // enable movement using left to middle             
					anim.SetBool ("right", true);                          
				} 
				else if (robotInput.currentRobotPos == playerPosition.LEFT) {
					DisplaySpeechBubble ("The vicious machine \n is standing in my way!");
				}
			}
			else {
				DisplaySpeechBubble ("I'm already standing \n at the leftmost position \n foolish one!");
			}
			break;
		case playerPosition.MIDDLE:
			if(direction == "right") { // If the player wants to move right
				if(robotInput.currentRobotPos != playerPosition.MIDDLE) { // Only let the player move if the robot isnt in the way.
					audioscript.MovePlayer ();
					middleToRight = true;
					anim.SetBool ("right", true);
				}
				else {
					DisplaySpeechBubble ("The vicious machine \n is standing in my way!");
				}
			} else if (direction == "left") { // If the player wants to move left

				audioscript.MovePlayer ();
				middleToLeft = true; // allow movement from middle to left
				anim.SetBool ("left", true);
			}
			break;
		case playerPosition.RIGHT:
			if (direction == "left") { // If the player wants to move left

				audioscript.MovePlayer ();
				rightToMiddle = true; // allow movement from right to middle
				anim.SetBool ("left", true);
			}
			else {
				DisplaySpeechBubble ("I can't exactly go \n more to the right \n now, can I?");
			}
			break;
		default:
			break;
		}
	} // End of move player function  
	/// <summary>
	/// MoveTowards never overshoots, so the position lands on the target and the equality test ends
	/// the move. At 0.08 per frame, a 2-unit gap takes 25 frames.
	/// </summary>
	void GradualMovement() {
		if (leftToMiddle == true) {
			transform.position = Vector3.MoveTowards (transform.position, playerPosMiddle, playerSpeed);
			if (transform.position == playerPosMiddle) {
				leftToMiddle = false; // stop the movement once at middle
				currentPlayerPos = playerPosition.MIDDLE; // set current player pos to middle
				anim.SetBool ("right", false);
			}
		}
		if (rightToMiddle == true) {
			transform.position = Vector3.MoveTowards (transform.position, playerPosMiddle, playerSpeed);
			if (transform.position == playerPosMiddle) {
				rightToMiddle = false;
				anim.SetBool ("left", false);
				currentPlayerPos = playerPosition.MIDDLE;
			}
		}
		if (middleToLeft == true) {
			transform.position = Vector3.MoveTowards(transform.position,playerPosLeft,playerSpeed);
			if(transform.position == playerPosLeft) {
				middleToLeft = false;
				currentPlayerPos = playerPosition.LEFT;
				anim.SetBool ("left", false);
			}
		}
		if (middleToRight == true) {
			transform.position = Vector3.MoveTowards(transform.position, playerPosRight, playerSpeed);
			if(transform.position == playerPosRight) {
				middleToRight = false;
				anim.SetBool ("right", false);
				currentPlayerPos = playerPosition.RIGHT;
			}
		}
	}
	
	/// <summary>
	/// The particle object is switched off before and on after, so each hit enables it afresh even
	/// if it is still active from the last hit.
	/// </summary>
	public void GetDamagedAni() { // Get the animation for when the player gets damaged.
		transform.FindChild ("ParticleDamage").gameObject.SetActive (false);
		returnToIdleTimer = damageDuration; // How long will it take to return to idle?
		currentPlayerState = playerState.DAMAGED; // Change the state to damaged.
		audioscript.HitPlayer ();
		transform.FindChild ("ParticleDamage").gameObject.SetActive (true);
	}

	public void ShootAni() { //  Get the animation for when the player shoots.
		returnToIdleTimer = shootDuration; // set the return to idle timer.
		currentPlayerState = playerState.SHOOTING; // set current state to shooting
	}

	public void AttackAni() { // Get the animation for when the player attacks.
		returnToIdleTimer = attackDuration; // set the idle timer.
		currentPlayerState = playerState.ATTACKING; // set the current state to attacking.
	}

	public void DisplaySpeechBubble(string speechString) {
		
		// Any caller whose text equals the current buffer gets one of the random invalid-command
		// replies instead of its own text.
		if (speechString == playerInput) { // will only occur once, where if the player says an invalid command.

			// Integer Random.Range excludes the upper bound, giving 0 to 7, one value per case.
			int random = Random.Range (0, 8); // Pick a random comment.
			switch (random) {
			case 0: 
				speechBubble.GetComponent<TextMesh> ().text = "'" + speechString + "'? \n Now what in\nthe world is that\nsupposed to mean?";
				break;
			case 1: 
				speechBubble.GetComponent<TextMesh>().text = "No, YOU'RE a \n"+speechString+"!!";
				break;
			case 2: 
				speechBubble.GetComponent<TextMesh>().text = "Right, I shall\nconfuse my opponent: \n'"+speechString+"'!!";
				break;
			case 3:
				speechBubble.GetComponent<TextMesh>().text = "'"+speechString+"'? \nSpeak sense, \n foolish person!";
				break;
			case 4:
				speechBubble.GetComponent<TextMesh>().text = "'"+speechString+"'? \nWhatever do \n you mean?";
				break;
			case 5:
				speechBubble.GetComponent<TextMesh>().text = "I don't '" + speechString + "'.";
				break;
			case 6:
				speechBubble.GetComponent<TextMesh>().text = "'" + speechString + "'? \nI'm afraid I \ndon't understand!";
				break;
			case 7:
				speechBubble.GetComponent<TextMesh>().text = "What do you \n mean by '" + speechString + "'";
				break;
			}
		} else {
			speechBubble.GetComponent<TextMesh>().text = speechString; // Whenever the player says something else, the text of the bubble will change.
		}
		// The bubble stays for 100 frames after each message; a new message restarts the count.
		bubbleTimer = bubbleDuration; // reset the timer
		speechBubble.GetComponent<MeshRenderer>().enabled = true; // toggle the speech bubble's status to true
	}

	/// <summary>
	/// Only colliders tagged "ShotRobot" count, and one of the two colliders must be a trigger. The
	/// shot itself is not destroyed here.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.tag == "ShotRobot") { // if the player got hit
			combatLogic.PlayerGetShot();
		}
	}

	void DisplayText() { // this function displays the inputted text on the game

		// Looked up by name every frame, so the text object must be named exactly
		// "playerInputText".
		GameObject.Find ("playerInputText").GetComponent<TextMesh>().text = playerInput;
	} // End of DisplayText Function

} // End of PlayerInput
