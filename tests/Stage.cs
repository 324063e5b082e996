using UnityEngine;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game in a new stand-in player, from Menu, as the console player does.
public abstract class Stage
{
	protected static readonly string[] Levels = { "VisualScene", "VisualSceneForest", "VisualSceneMountain" };
	/// <summary>
	/// Every Player drives the static Engine, which is why tests may not run in parallel.
	/// </summary>
	protected readonly Player game = new Player();

	// Return in the menu, then the curtain opens.
	protected void StartFight()
	{
		game.Step("");
		game.Step("1");
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	protected static float X(string name) => GameObject.Find(name).transform.position.x;
	protected static PlayerInput Robert => Get<PlayerInput>("Player");
	protected static RobotInput Robot => Get<RobotInput>("Robot");
	/// <summary>
	/// Null while the bubble is hidden, so "no reply shown" differs from an empty reply.
	/// </summary>
	protected static string Bubble => Get<MeshRenderer>("SpeechBubble").enabled ? Get<TextMesh>("SpeechBubble").text : null;
}
