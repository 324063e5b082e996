/*
 * Handles sprite buttons on the title screen. A mouse click is routed by the button string set on
 * each instance. Controls shows the tutorial sprite and swaps the Title object under TitleParent
 * for Back, and Back reverses that. Play starts a match and Exit quits. Pressing Return also
 * starts a match.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button : MonoBehaviour {
	public string button;
	static private Dictionary<string, int> i;
	public AudioClip buttonsound;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each enabled Button instance runs this check, whatever its button value.
		if (Input.GetKeyDown(KeyCode.Return))
		{
			StartGame();
		}
	}
	
	/// <summary>
	/// OnMouseUp only fires with a collider on this GameObject. A button value matching none of the
	/// four cases does nothing.
	/// </summary>
	void OnMouseUp()
	{
		switch (button) {
		case "Play":
			StartGame();
			break;
		case "Controls":
			GameObject.Find("Tutorial").GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find("TitleParent").transform.FindChild("Back").gameObject.SetActive(true);
			GameObject.Find("TitleParent").transform.FindChild("Title").gameObject.SetActive(false);
			break;
		case "Exit":
			Application.Quit();
			break;
		case "Back":
			GameObject.Find("Tutorial").GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("TitleParent").transform.FindChild("Back").gameObject.SetActive(false);
			GameObject.Find("TitleParent").transform.FindChild("Title").gameObject.SetActive(true);
			break;
		}
	}
	
	void StartGame()
	{
		audio.PlayOneShot(buttonsound);
		// With int arguments Random.Range excludes the upper bound, so 0, 1 and 2 each pick one of
		// three arena scenes with equal chance.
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
}
