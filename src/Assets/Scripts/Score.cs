using UnityEngine;

/// <summary>
/// Holds the winner's name; its Start and Update do nothing.
/// </summary>
public class Score : MonoBehaviour {
	public string winner;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {

	}
}
