/*
 * Draws the result screen with IMGUI. It reads the winner name once from the Score object at Start
 * and shows it centred with "wins!". It reloads one of two arena scenes at random when Play Again
 * is clicked or while F1 is held.
 */
using UnityEngine;

public class EndGUI : MonoBehaviour {
	string winner;
	
	// Use this for initialization
	void Start () 
	{
		winner = GameObject.Find("Score").GetComponent<Score>().winner;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = 20;
		GUI.Label(new Rect(Screen.width/2-100, 200, 200, 100), winner + " wins!");
	
		// OnGUI runs several times a frame, so holding F1 can issue LoadLevel more than once.
		if (GUI.Button(new Rect(Screen.width/2-70, 500, 140, 30), "Play Again") || Input.GetKey(KeyCode.F1))
		{
			if (Random.value > 0.5f) {
				Application.LoadLevel("VisualScene");
			} else {
				Application.LoadLevel("VisualSceneForest");
			}
		}
	}
}
