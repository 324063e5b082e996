/*
 * Draws an IMGUI menu of three stacked buttons centred on the screen. New Game plays the click
 * sound and loads one of three arena scenes. Quit exits the application.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour {
	float buttonWidth = 140f;
	
	public AudioClip buttonsound;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width/2-buttonWidth/2, 300, buttonWidth, 30), "New Game"))
		{
			audio.PlayOneShot(buttonsound);
			// With int arguments Random.Range excludes 3, so 0, 1 and 2 each map to one scene with
			// equal chance.
			int levelswitch = Random.Range(0,3);
			Debug.Log("levelswitch " + levelswitch);
			switch(levelswitch)
			{
			case 0:
				Application.LoadLevel("VisualScene");
				break;
			
			case 1:
				Application.LoadLevel("VisualSceneForest");
				break;
			case 2:
				Application.LoadLevel("VisualSceneMountain");
				break;
			}
		}
		if (GUI.Button(new Rect(Screen.width/2-buttonWidth/2, 340, buttonWidth, 30), "Credits")) {
		}
		if (GUI.Button(new Rect(Screen.width/2-buttonWidth/2, 380, buttonWidth, 30), "Quit"))
		{
			Application.Quit();
		}
	}
}
