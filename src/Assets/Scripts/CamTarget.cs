/*
 * Sweeps this target left and right along x between -2.8 and 2.8, starting in a random direction.
 * MainCam keeps looking at it.
 */
using UnityEngine;

public class CamTarget : MonoBehaviour {

	float maxX = 2.8f;
	float minX = -2.8f;
	float speed = -0.005f;
	bool canSwitch = true;
	int switchTimer = 50;	
	
	// Use this for initialization
	void Start () {
		if (Random.value > 0.5f) {
			speed *= -1;
		}
	}
	
	void Update() {
		// The step is per frame, not scaled by time, so the sweep speed follows the frame rate.
		transform.Translate(new Vector3(speed, 0, 0));
		// canSwitch blocks a second reversal for 50 frames, so the target can get back inside the
		// bounds before it could flip again.
		if ((transform.position.x > maxX || transform.position.x < minX) && canSwitch) {
			speed *= -1;
			canSwitch = false;
			switchTimer = 50;
		}
		if (canSwitch == false) {
			switchTimer--;
		}
		if (switchTimer <= 0) {
			canSwitch = true;
		}
	}
	
}
