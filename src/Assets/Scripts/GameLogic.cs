/*
 * Runs scene flow around the duel. On the menu it slides the title down with easing. On an arena
 * scene it plays the curtain sound, fades the spotlight up, and after 0.5 s enables Robot and
 * Player input and CombatLogic. Holding Tab pauses by freezing time behind closed curtains. Escape
 * quits from the menu; elsewhere it closes the curtains, hides the texts and loads Menu after two
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour {
		
	float lightIntensity;
	Light mainSpotlight;
	float curtainDuration = 0.5f;
	float curtainCloseDuration = 2f;
	bool fadeLight;
	bool titleMoving;
	bool tutVisible;
	AudioController audioscript;
	
	/// <summary>
	/// The title moves down by yDiff each frame until it passes 2.25. Below easeY each step shrinks
	/// by 5%. Those steps sum to at most 0.15 / 0.05 = 3, far more than the 0.35 left, so the title
	/// still arrives.
	/// </summary>
	float titleY = 2.25f;
	float yDiff = 0.15f;
	float easeY = 2.6f;
	GameObject title;
	
	// Use this for initialization
	void Start () 
	{
		audioscript = GetComponent<AudioController>();
		if (Application.loadedLevelName == "Menu"){
			titleMoving = true;
			title = GameObject.Find("TitleParent");
		} else {
			audioscript.Curtain();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		TitleAnimation();
		Escape();
		if (fadeLight)
		{
			FadeLight();
		}
		
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			GameObject.Find("Curtains").transform.FindChild("ClosedCurtains").gameObject.SetActive(true);
			GameObject.Find("StanceText").GetComponent<MeshRenderer>().enabled = false;
			
			// A timeScale of 0 stalls WaitForSeconds coroutines, but Update keeps running, so the
			// Tab release is still seen.
			Time.timeScale = 0;
		}
		
		if (Input.GetKeyUp (KeyCode.Tab))
		{
			GameObject.Find("Curtains").transform.FindChild("ClosedCurtains").gameObject.SetActive(false);
			GameObject.Find("StanceText").GetComponent<MeshRenderer>().enabled = true;
			
			Time.timeScale = 1;
		}
	}
	
	void TitleAnimation()
	{
		if (titleMoving) {
			if (title.transform.position.y > titleY) {
				if (title.transform.position.y < easeY) {
					yDiff *= 0.95f;
					Debug.Log(yDiff);
				}
				// x and z are fixed, so the title also snaps to x 2.2 and z −7.79 on its first
				// step.
				Vector3 pos = new Vector3(2.2f, title.transform.position.y - yDiff, -7.79f);
				title.transform.position = pos;
			} else {
				titleMoving = false;
			}
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		// Build index 0 counts as the menu here, while Start checks the scene name instead.
		if (level != 0)
		{
			StartCoroutine(CurtainOpen());
			mainSpotlight = GameObject.Find("MainSpotlight").GetComponent<Light>();
			// The spotlight's authored intensity becomes the fade target before it is dimmed to
			// zero.
			lightIntensity = mainSpotlight.intensity;
			mainSpotlight.intensity = 0f;
			
			fadeLight = true;
			
		}
	}
	
	IEnumerator CurtainOpen()
	{
		yield return new WaitForSeconds(curtainDuration);
		InitializeLevel();
	}
	
	IEnumerator CurtainClose()
	{
		yield return new WaitForSeconds(curtainCloseDuration);
		Destroy(GameObject.Find("MusicObject"));
		Application.LoadLevel("Menu");
	}
	
	void FadeLight()
	{
		if (mainSpotlight.intensity < lightIntensity)
		{
			// The light rises 0.01 per frame, so a target of 1 takes about 100 frames.
			mainSpotlight.intensity += 0.01f;
		}
		else 
		{
			fadeLight = false;
		}
	}
	
	void InitializeLevel()
	{
		// Combat stays disabled until this runs. The stance text follows 1.1 s later.
		GameObject.Find("Robot").GetComponent<RobotInput>().enabled = true;
		GameObject.Find("Player").GetComponent<PlayerInput>().enabled = true;
		GetComponent<CombatLogic>().enabled = true;
		StartCoroutine(TextMeshEnabler());
	}

	IEnumerator TextMeshEnabler()
	{
		yield return new WaitForSeconds(1.1f);
		GameObject.Find("StanceText").GetComponent<MeshRenderer>().enabled = true;
	}

	IEnumerator TextMeshDisabler()
	{
		yield return new WaitForSeconds(0.35f);
		GameObject.Find("StanceText").GetComponent<MeshRenderer>().enabled = false;
		yield return new WaitForSeconds(0.65f);
		// Runs only if the win texts were shown, because Find sees active objects only.
		if (GameObject.Find("winTextAdaptable") != null)
		{
			GameObject.Find("winTextAdaptable").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("winTextPermanent").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("winTextEscape").GetComponent<MeshRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// The curtain animation and the two-second CurtainClose run together. MusicObject survives
	/// scene loads, so it is destroyed before Menu loads.
	/// </summary>
	public void EndGame()
	{
		StartCoroutine(CurtainClose());
		StartCoroutine(TextMeshDisabler());
		
		GameObject.Find("CurtainRight").GetComponent<Animator>().SetBool("close", true);
		GameObject.Find("CurtainLeft").GetComponent<Animator>().SetBool("close", true);
	}
	
	public void Escape()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.loadedLevelName == "Menu"){
				Application.Quit();
			} else {
				EndGame();
			}
		}
	}
}
