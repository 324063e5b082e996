using UnityEngine;

/// <summary>
/// Moves a shot 0.2 units per frame along its local x axis and removes it once past 8 on world x.
/// </summary>
public class shot : MonoBehaviour {

	Vector3 shotSpeed;
	Vector3 shotSpeedRobot = new Vector3 (-0.2f, 0, 0);
	Vector3 shotSpeedPlayer = new Vector3 (0.2f, 0, 0);
	// Use this for initialization
	void Start () {
		// Tags other than these two leave shotSpeed at zero, so the shot never moves or despawns.
		if (gameObject.tag == "ShotRobot") {
			shotSpeed = shotSpeedRobot;
		} else if (gameObject.tag == "ShotPlayer") {
			shotSpeed = shotSpeedPlayer;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate(shotSpeed); // Move the bullet.
		if (transform.position.x >= 8 || transform.position.x <= -8) { // Despawn the bullet when outside of the screen
			Destroy (gameObject);
		}
	}
}
