/*
 * Slides this object down by yDiff each frame until its y drops to titleY; below easeY each step
 * shrinks 5%, easing the descent before titleMoving turns off.
 */
using UnityEngine;

public class WinScript : MonoBehaviour {
	float titleY = 4.612046f;
	float yDiff = 0.15f;
	float easeY = 5.2f;
	bool titleMoving = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (titleMoving == true) {
			if(transform.position.y > titleY) {
				
				
				if(transform.position.y < easeY) {
					
					// Shrinking steps still total up to 3 units, more than the gap to titleY, so
					// movement ends.
					yDiff *= 0.95f;
					Debug.Log (yDiff);
					
				}
				
				Vector3 newPos = new Vector3(transform.position.x,transform.position.y - yDiff,transform.position.z);
				transform.position = newPos;
				
			} else {
				titleMoving = false;
			}
		}
	}
}
