/*
 * Plays one-shot sound effects for stage and combat events. Each public method passes its matching
 * clip to PlayOneShot on this GameObject's AudioSource, so overlapping sounds layer instead of
 * cutting each other off. CombatLogic and GameLogic fetch this component from their own GameObject
 * and call it.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	/// <summary>
	/// Each clip field is set in the Inspector and pairs with the method of the same name below.
	/// </summary>
	public AudioClip curtain;
	public AudioClip shootPlayer;
	public AudioClip shootRobot;
	public AudioClip switchRobot;
	public AudioClip dodgePlayer;
	public AudioClip dodgeRobot;
	public AudioClip movePlayer;
	public AudioClip moveRobot;
	public AudioClip meleePlayer;
	public AudioClip meleeRobot;
	public AudioClip hitPlayer;
	public AudioClip hitRobot;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// GameLogic.Start calls this on every scene except the one named Menu.
	/// </summary>
	public void Curtain()
	{
		audio.PlayOneShot(curtain);
	}
	
	public void ShootPlayer()
	{
		audio.PlayOneShot(shootPlayer);
	}
	
	public void ShootRobot()
	{
		audio.PlayOneShot(shootRobot);
	}
	
	public void SwitchRobot()
	{
		audio.PlayOneShot(switchRobot);
	}
	
	public void DodgePlayer()
	{
		audio.PlayOneShot(dodgePlayer);
	}
	
	public void DodgeRobot()
	{
		audio.PlayOneShot(dodgeRobot);
	}
	
	public void MovePlayer()
	{
		audio.PlayOneShot(movePlayer);
	}

	public void MoveRobot()
	{
		audio.PlayOneShot(moveRobot);
	}

	public void MeleePlayer()
	{
		audio.PlayOneShot(meleePlayer);
	}

	public void MeleeRobot()
	{
		audio.PlayOneShot(meleeRobot);
	}

	public void HitPlayer()
	{
		audio.PlayOneShot(hitPlayer);
	}

	public void HitRobot()
	{
		audio.PlayOneShot(hitRobot);
	}
}
