using UnityEngine;

public class MainCam : MonoBehaviour {
	GameObject camTarget;
	
	// Use this for initialization
	void Start () {
		camTarget = GameObject.Find("CamTarget");
	}
	
	// Update is called once per frame
	void Update () {
		// Scenes without a CamTarget keep the camera's own rotation.
		if (camTarget != null){
		transform.LookAt(camTarget.transform.position);
		}
	}
}
