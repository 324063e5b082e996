/*
 * Keeps music playing across scene loads at full volume. After any scene other than index 0 loads,
 * it lowers the volume by 0.1 per frame until it is no longer above 0.1.
 */
using UnityEngine;

public class MusicObject : MonoBehaviour {
	bool adjustingDown;
	float inGameVol = 0.1f;
	// Use this for initialization
	void Start () {
		// Because this object persists, GameLogic destroys it before returning to Menu.
		DontDestroyOnLoad(this.gameObject);
		GetComponent<AudioSource>().volume = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		if (adjustingDown) {
			if (GetComponent<AudioSource>().volume > inGameVol) {
				GetComponent<AudioSource>().volume -= 0.1f;
			}else{
			
				adjustingDown = false;
			}
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		Debug.Log(level);
		if (level != 0) {
			adjustingDown = true;
		}
	}
}
