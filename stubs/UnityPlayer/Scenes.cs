// Stand-in for the game's scenes made in Unity's editor: each scene's objects, built in code with the components
// and inspector values that the scripts read. Art and sounds are blank placeholders named after their fields.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
	/// <summary>
	/// Builds scenes in code. Every level name other than Menu gets the same fight stage, and each
	/// scene then gets the camera pair. Obj fills each component's public AudioClip and Sprite
	/// fields with placeholders named after the field. Shot takes its prefab and children out of
	/// Engine.all, so only copies that are fired take part in frames.
	/// </summary>
	public static class Scenes
	{
		public static readonly string[] Levels = { "Menu", "VisualScene", "VisualSceneForest", "VisualSceneMountain" };
		const float BarLength = 0.00176627f;

		public static void Build(string level)
		{
			if (level == "Menu") Menu();
			else Fight();
			Obj("Main Camera", null, typeof(MainCam)).At(0, 1, -10);
			Obj("CamTarget", null, typeof(CamTarget)).At(0, 1);
		}

		// A health bar's length in % of its start.
		public static float Bar(string name) => GameObject.Find(name).transform.localScale.z / BarLength * 100;

		static void Menu()
		{
			Obj("GameLogic", null, typeof(GameLogic), typeof(AudioController), typeof(AudioSource), typeof(MainMenuGUI));
			Obj("MusicObject", null, typeof(MusicObject), typeof(AudioSource));
			var titleParent = Obj("TitleParent", null).At(2.2f, 6, -7.79f);
			var title = Obj("Title", titleParent);
			foreach (var name in new[] { "Play", "Controls", "Exit", "Back" })
				Obj(name, name == "Back" ? titleParent : title, typeof(Button), typeof(AudioSource), typeof(BoxCollider)).GetComponent<Button>().button = name;
			titleParent.transform.FindChild("Back").gameObject.SetActive(false);
			var tutorial = Obj("Tutorial", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			tutorial.sprite = new Sprite { name = "tutorial" };
			tutorial.enabled = false;
		}

		static void Fight()
		{
			var combat = Obj("GameLogic", null, typeof(GameLogic), typeof(AudioController), typeof(AudioSource), typeof(CombatLogic)).GetComponent<CombatLogic>();
			combat.enabled = false;
			combat.playerShotPrefab = Shot("ShotPlayer", "BulletPlayer");
			combat.robotShotPrefab = Shot("ShotRobot", "BulletRobot");
			Obj("MainSpotlight", null, typeof(Light));
			Obj("ClosedCurtains", Obj("Curtains", null)).SetActive(false);
			Obj("CurtainLeft", null, typeof(Animator));
			Obj("CurtainRight", null, typeof(Animator));
			var lanes = new[] { "Left", "Middle", "Right" };
			for (int i = 0; i < 3; i++)
			{
				Obj("PlayerPos" + lanes[i], null).At(-4.5f + 3 * i);
				Obj("RobotPos" + lanes[i], null).At(-1.5f + 3 * i);
			}

			var player = Obj("Player", null, typeof(PlayerInput), typeof(BoxCollider)).At(-4.5f);
			player.GetComponent<PlayerInput>().enabled = false;
			Obj("PlayerModel", player, typeof(Animator));
			Obj("PlayerShotPos", player).At(-4f);
			Obj("ParticlePlayerShoot", player);
			Obj("ParticleDamage", player);
			var robot = Obj("Robot", null, typeof(RobotInput), typeof(BoxCollider)).At(4.5f);
			robot.GetComponent<RobotInput>().enabled = false;
			Obj("RobotModel", robot, typeof(Animator));
			Obj("RobotShotPos", robot).At(4f);
			foreach (var name in new[] { "ParticleRoboShoot", "ParticleRobotDodge", "ParticleDamage" }) Obj(name, robot);

			Obj("SpeechBubble", null, typeof(TextMesh), typeof(MeshRenderer));
			Obj("playerInputText", null, typeof(TextMesh), typeof(MeshRenderer));
			Obj("Stance", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = robot.GetComponent<RobotInput>().rangeSet;
			var stanceText = Obj("StanceText", null, typeof(TextMesh), typeof(MeshRenderer));
			stanceText.GetComponent<TextMesh>().text = "Ranged";
			stanceText.renderer.enabled = false;
			Obj("lifeScalePlayer", null).At(-3, 2.53354f).transform.localScale = new Vector3(BarLength, 0.0016003f, BarLength);
			Obj("lifeScaleRobot", null).At(3, 2.734008f).transform.localScale = new Vector3(BarLength, 0.0016003f, BarLength);

			var win = Obj("Win", Obj("GUI", null), typeof(WinScript), typeof(EndGUI)).At(0, 7);
			var texts = new[] { "winTextAdaptable", "winTextPermanent", "winTextEscape" };
			var words = new[] { "", "wins!", "Escape: back to the menu" };
			for (int i = 0; i < 3; i++) Obj(texts[i], win, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>().text = words[i];
			win.SetActive(false);
			Obj("Score", null, typeof(Score));
		}

		// A shot prefab, kept out of the scene: hidden and still until CombatLogic fires a copy of it.
		static GameObject Shot(string tag, string bullet)
		{
			var prefab = Obj(tag, null, typeof(BoxCollider), typeof(shot));
			prefab.tag = tag;
			prefab.collider.enabled = false;
			prefab.GetComponent<shot>().enabled = false;
			Obj(bullet, prefab, typeof(MeshRenderer)).renderer.enabled = false;
			return Engine.Unlist(prefab);
		}

		static GameObject Obj(string name, GameObject parent, params Type[] components)
		{
			var g = new GameObject(name);
			if (parent) g.transform.parent = parent.transform;
			foreach (var type in components)
			{
				var c = g.AddComponent(type);
				foreach (var field in type.GetFields().Where(f => f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Sprite)))
				{
					var placeholder = (Object)Activator.CreateInstance(field.FieldType);
					placeholder.name = field.Name;
					field.SetValue(c, placeholder);
				}
			}
			return g;
		}

		static GameObject At(this GameObject g, float x, float y = 0, float z = 0)
		{
			g.transform.position = new Vector3(x, y, z);
			return g;
		}
	}
}
