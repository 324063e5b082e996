/*
 * Runs the duel between the Player and Robot objects. It holds both health values, applies shot
 * and melee damage, sizes the health bars and declares the winner. The public attack methods start
 * the animation and sound at once. The hit or shot is resolved in a coroutine after a delay, and
 * that coroutine turns on the spawned shot's bullet renderer, collider and shot component.
 * Frame-counted cooldowns gate shooting. Once gameOver is set, Update stops checking health and
 * redrawing the bars. GameLogic enables this component once the curtain has opened.
 */
using UnityEngine;
using System.Collections;

public class CombatLogic : MonoBehaviour {

	GameObject robot;
	GameObject player;
	public GameObject playerShotPrefab;
	public GameObject robotShotPrefab;
	GameObject playerShot;
	GameObject robotShot;
	GameObject playerShotPos;
	GameObject robotShotPos;
	GameObject healthPlaneRobot;
	GameObject healthPlanePlayer;
	AudioController audioscript;
	
	/// <summary>
	/// Both ranges are compared with the signed gap robot x minus player x. For example, a robot at
	/// 3 and a player at -1 give 4, which is within 5.
	/// </summary>
	float robotMeleeRange = 5f;
	float playerMeleeRange = 5f;
	int fullHealth = 100;
	float playerMeleeDMG = 10f;
	float robotMeleeDMG = 10f;
	float playerShotDMG = 5f;
	float robotShotDMG = 5f;
	public bool gameOver = false;
	
	/// <summary>
	/// Both attack methods write this gap when the attack starts, so the delayed check judges range
	/// from positions at that moment. A later attack by either side overwrites it.
	/// </summary>
	float playerDistance;
	float robotHealth;
	float playerHealth;
	
	//ROBOT SHOOT MECHANICS
	int robotShotDuration = 110;
	/// <summary>
	/// Counts frames, not seconds, until the robot may shoot again. Update decrements it every
	/// frame, even below zero.
	/// </summary>
	int robotShotCooldown;
	bool robotCanShoot = true;
	/// <summary>
	/// robotShotDelay is the time in seconds between spawning a shot and making it live.
	/// robotAttackDelay is the time between a melee swing and its hit check.
	/// </summary>
	float robotShotDelay = 2f;
	float robotAttackDelay = 1f;
	
	//PLAYER SHOOT MECHANICS
	int playerShotDuration = 100;
	int playerShotCooldown;
	bool playerCanShoot = true;
	float playerShotDelay = 0.9f;
	float playerAttackDelay = 0.5f;
	
	// Use this for initialization
	void Start () {
		robot = GameObject.Find("Robot");
		player = GameObject.Find("Player");
		playerShotPos = GameObject.Find("PlayerShotPos");
		robotShotPos = GameObject.Find("RobotShotPos");
		robotHealth = fullHealth;
		playerHealth = fullHealth;
		healthPlaneRobot = GameObject.Find("lifeScaleRobot");
		healthPlanePlayer = GameObject.Find("lifeScalePlayer");
		audioscript = GetComponent<AudioController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Cooldowns keep counting after game over and while time is frozen, because they step per
		// frame. At 60 fps the robot's 110 frames take about 1.8 s.
		robotShotCooldown--;
		playerShotCooldown--;

		if(robotShotCooldown <= 0)
		{
			robotCanShoot = true;
		}

			
		if(playerShotCooldown <= 0)
		{
			playerCanShoot = true;
		}
	
		// EndGame sets gameOver, so health is judged and drawn only until the first defeat.
		if (!gameOver)
		{
			ManageHealth();
			DisplayHealth();
		}
	}
	
	
	public void RobotAttack()
	{
		playerDistance = robot.transform.position.x - player.transform.position.x;
		// The animation and sound play at once, but damage is decided in RobotAttackDelay after
		// robotAttackDelay seconds.
		robot.GetComponent<RobotInput>().AttackAni();
		audioscript.MeleeRobot();
		
		StartCoroutine(RobotAttackDelay());
	}
	
	public void PlayerAttack()
	{
		playerDistance = robot.transform.position.x - player.transform.position.x;
		player.GetComponent<PlayerInput>().AttackAni();
		
		StartCoroutine(PlayerAttackDelay());
	}
	
	public void RobotShoot()
	{
		// A call made while the cooldown runs is ignored.
		if (robotCanShoot)
		{
			Debug.Log("robot shoots");
			Vector3 shotPos = robotShotPos.transform.position;
			// robotShot refers only to the latest spawned shot. RobotShotDelay activates whichever
			// shot the field holds when its wait ends.
			robotShot = Instantiate(robotShotPrefab, shotPos, Quaternion.identity) as GameObject;
			(robot.transform.FindChild("ParticleRoboShoot")).gameObject.SetActive(false);
			// Hiding the muzzle particles above, activating the shot after the delay and
			// re-showing the particles form one sequence. The sound plays now.
			StartCoroutine(RobotShotDelay());
			audioscript.ShootRobot();
			robotCanShoot = false;
			robotShotCooldown = robotShotDuration;
			robot.GetComponent<RobotInput>().ShootAni();
		}
		
	}
	
	public void PlayerShoot()
	{
		if (playerCanShoot)
		{
			Debug.Log("player shoots");
			Vector3 shotPos = playerShotPos.transform.position;
			playerShot = Instantiate(playerShotPrefab, shotPos, Quaternion.identity) as GameObject;
			// The player's shot sound plays in PlayerShotDelay when the shot goes live, not here.
			ChooseSmacktalk("ranged");
			
			(player.transform.FindChild("ParticlePlayerShoot")).gameObject.SetActive(false);
			StartCoroutine(PlayerShotDelay());
			playerCanShoot = false;
			playerShotCooldown = playerShotDuration;
			player.GetComponent<PlayerInput>().ShootAni();
		}
	}

	public void PlayerGetShot()
	{
		// A dodge cancels the whole hit, including the damage animation.
		if (player.GetComponent<PlayerInput>().currentPlayerState != playerState.DODGE)
		{
			playerHealth -= robotShotDMG;
			player.GetComponent<PlayerInput>().GetDamagedAni();
		}
		else
		{
			Debug.Log ("PLAYER DODGED!");
		}
	}

	public void RobotGetShot()
	{
		if (robot.GetComponent<RobotInput>().currentRobotState != playerState.DODGE)
		{
			robotHealth -= playerShotDMG;
			robot.GetComponent<RobotInput>().GetDamagedAni();
		}
		else
		{
			Debug.Log("ROBOT DODGED!");
		}
	}

	
	IEnumerator PlayerShotDelay()
	{
		yield return new WaitForSeconds(playerShotDelay);
		// Unity's bool test on an object is false once it is destroyed, so a shot removed during
		// the delay is skipped.
		if (playerShot)
		{
			(playerShot.transform.FindChild("BulletPlayer")).renderer.enabled = true;
			playerShot.collider.enabled = true;
			playerShot.GetComponent<shot>().enabled = true;
			audioscript.ShootPlayer();
			(player.transform.FindChild("ParticlePlayerShoot")).gameObject.SetActive(true);
		}
	}
	
	IEnumerator RobotShotDelay()
	{
		yield return new WaitForSeconds(robotShotDelay);
		Debug.Log("Shot delay over");
		if (robotShot)
		{
			Debug.Log("shot fired");
			(robotShot.transform.FindChild("BulletRobot")).renderer.enabled = true;
			robotShot.collider.enabled = true;
			robotShot.GetComponent<shot>().enabled = true;
			(robot.transform.FindChild("ParticleRoboShoot")).gameObject.SetActive(true);
		}
		else
		{
			// When no tracked shot remains, one object tagged ShotRobot is destroyed if found.
			GameObject leftoverShot = GameObject.FindGameObjectWithTag("ShotRobot");

			if(leftoverShot)
			{
				Destroy(leftoverShot);
			}
		}
	}
	
	IEnumerator RobotAttackDelay()
	{
		yield return new WaitForSeconds(robotAttackDelay);
		// Blocking is read when the delay ends, so a block raised during the wind-up still stops
		// the hit, at any distance.
		if (playerDistance <= robotMeleeRange && player.GetComponent<PlayerInput>().currentPlayerState != playerState.BLOCK)
		{
			Debug.Log("robot hit player");
			playerHealth -= robotMeleeDMG;
			player.GetComponent<PlayerInput>().GetDamagedAni();
			// Knockback: the player is pushed left here, and a robot hit by the player is pushed
			// right.
			player.GetComponent<PlayerInput>().MovePlayer("left", 1);
		}
		else if (player.GetComponent<PlayerInput>().currentPlayerState == playerState.BLOCK)
		{
			Debug.Log ("PLAYER BLOCKED!");
		}
		else if (playerDistance > robotMeleeRange)
		{
			Debug.Log("robot out of range");
		}
	}
	
	IEnumerator PlayerAttackDelay()
	{
		yield return new WaitForSeconds(playerAttackDelay);
		// The player's melee sound plays when the swing resolves, hit or miss.
		audioscript.MeleePlayer();
		if (playerDistance <= playerMeleeRange && (robot.GetComponent<RobotInput>().currentRobotState != playerState.BLOCK))
		{
			Debug.Log("player hit robot");
			ChooseSmacktalk("melee");
			robotHealth -= playerMeleeDMG;
			robot.GetComponent<RobotInput>().GetDamagedAni();
			robot.GetComponent<RobotInput>().MoveRobot("right");
		}
		else if (robot.GetComponent<RobotInput>().currentRobotState == playerState.BLOCK)
		{
			Debug.Log("ROBOT BLOCKED!");
		}
		else if (playerDistance > playerMeleeRange)
		{
			Debug.Log("player out of range");
		}
	}
	
	void ManageHealth()
	{
		// If both reach zero in the same frame, Robert is declared. The second call then finds Win
		// active and changes nothing.
		if (robotHealth <= 0)
		{
			EndGame("Robert");
		}
		if (playerHealth <= 0)
		{
			EndGame("Robot");
		}
	}
	
	void DisplayHealth()
	{
		// Each bar's z scale shrinks with the health fraction and its y drops 0.002 per lost
		// point. For example, a robot at 60 gets z 0.6 × 0.00176627 and y 2.734008 − 40 × 0.002 =
		// 2.654008.
		Vector3 levelRobot = new Vector3(0.00176627f, 0.0016003f, (robotHealth/fullHealth)*0.00176627f);
		Vector3 levelPlayer = new Vector3(0.00176627f, 0.0016003f, (playerHealth/fullHealth)*0.00176627f);
		float posYRobotPlane = 2.734008f - (fullHealth - robotHealth)*0.002f;
		float posYPlayerPlane = 2.53354f - (fullHealth - playerHealth)*0.002f;
		
		
		healthPlaneRobot.transform.localScale = levelRobot;
		healthPlanePlayer.transform.localScale = levelPlayer;
		healthPlaneRobot.transform.position = new Vector3(healthPlaneRobot.transform.position.x, posYRobotPlane, healthPlaneRobot.transform.position.z);
		healthPlanePlayer.transform.position = new Vector3(healthPlanePlayer.transform.position.x, posYPlayerPlane, healthPlanePlayer.transform.position.z);
	}
	
	/// <summary>
	/// Stores the winner on the Score object, where EndGUI reads it in Start.
	/// </summary>
	void EndGame(string winner)
	{
		if(GameObject.Find("SpeechBubble").renderer.enabled)
		{
			GameObject.Find("SpeechBubble").renderer.enabled = false;
		}
		
		if (!gameOver)
		{
			gameOver = true;
		}
		// GameObject.Find sees only active objects, so a missing Win means the result is not yet
		// shown.
		if(GameObject.Find("Win")==null)
		{
			GameObject.Find("Score").GetComponent<Score>().winner = winner;
			(GameObject.Find("GUI").transform.FindChild("Win")).gameObject.SetActive(true);
			GameObject.Find("winTextAdaptable").GetComponent<TextMesh>().text = winner;
		}
	}
	
	void ChooseSmacktalk(string mode)
	{
		// Random.Range(0,6) gives 0 to 5. In ranged mode only 0 to 2 show a line, so about half of
		// shots get one.
		int talknum = Random.Range(0,6);
		
		if(mode == "melee")
		{		
			switch (talknum)
			{							
				case 0:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("Take that, fiend!");
					break;
					
				case 1:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("May all your \n parts go rusty!");
					break;
					
				case 2:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("Hah! You are \n no match for me!");
					break;
					
				case 3:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("Gros homme, si te joues \n Je vais etre obligé de \n te fesser les joues!");
					break;
					
				case 4:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("De lettres, vous n'avez \nque les trois qui \nforment le mot: sot!");
					break;
					
				case 5:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("You shall rue the\nday you challenged me");
					break;				
			}
		}
		
		else if(mode == "ranged")
		{
			switch (talknum)
			{							
				case 0:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("*pew pew pew*");
					break;
					
				case 1:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("Chuuute!");
					break;
					
				case 2:
					player.GetComponent<PlayerInput>().DisplaySpeechBubble("Take that, fiend!");
					break;
					
				case 3:
					break;
					
				case 4:
					break;
					
				case 5:
					break;				
			}
		}
	}
}
