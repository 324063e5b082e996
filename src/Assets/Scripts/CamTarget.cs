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
	}
	
}
