// Stand-in for Unity's player, not Unity's code: loads Menu and plays from standard input, one line a step
// (see README), printing after each step what a person would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace UnityPlayer
{
	/// <summary>
	/// Step sets the Engine's inputs and then runs frames. The key stays held for every frame of
	/// that step until the next Step clears it, while down, click and typed last one frame. A
	/// number line runs round(seconds × 60) frames, so "0.5" gives 30; any other line runs frames +
	/// 1, so 61 by default. All state sits in Engine's static fields, so a new Player restarts the
	/// one shared game.
	/// </summary>
	public class Player
	{
		public static void Main()
		{
			var game = new Player();
			Console.WriteLine(game.Show());
			string line;
			while (!Engine.quit && (line = Console.ReadLine()) != null)
			{
				game.Step(line);
				Console.WriteLine(game.Show());
			}
		}

		public Player()
		{
			Engine.levels = Scenes.Levels;
			Engine.build = Scenes.Build;
			Engine.Start("Menu");
			Engine.Frame();
		}

		// A number lets that many seconds pass; any other line is one frame, then `frames` more (a second).
		public void Step(string line, int frames = 60)
		{
			Engine.heard.Clear();
			Engine.key = null;
			if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
			{
				frames = (int)Math.Round(seconds * 60) - 1;
			}
			else if (line.StartsWith("[") && Enum.TryParse(line.Trim('[', ']'), out KeyCode key))
			{
				Engine.key = Engine.down = key;
			}
			else if (line.StartsWith("("))
			{
				Engine.click = line.Trim('(', ')');
			}
			else
			{
				Engine.typed = line;
				Engine.key = Engine.down = KeyCode.Return;
			}
			for (int i = 0; i <= frames && !Engine.quit; i++) Engine.Frame();
		}

		public string Show()
		{
			var s = new StringBuilder($"== {Application.loadedLevelName} ==\n");
			foreach (var g in Engine.all.Where(g => g.activeInHierarchy))
			{
				var text = g.GetComponent<TextMesh>();
				var sprite = g.GetComponent<SpriteRenderer>();
				if (text && g.renderer.enabled && text.text != "") s.Append($"{g.name}: \"{text.text.Replace("\n", " ")}\"\n");
				if (sprite && sprite.enabled) s.Append($"{g.name} shows {sprite.sprite.name}\n");
			}
			if (Engine.gui.Count > 0) s.Append("GUI: " + string.Join("  ", Engine.gui) + "\n");
			var buttons = Engine.all.Where(g => g.activeInHierarchy && g.GetComponent<Button>()).Select(g => $"({g.name})");
			if (buttons.Any()) s.Append("click: " + string.Join(" ", buttons) + "\n");
			if (Engine.heard.Count > 0) s.Append("heard: " + string.Join(", ", Engine.heard) + "\n");
			var player = GameObject.Find("Player");
			if (player)
			{
				s.Append(FormattableString.Invariant($"Player x {player.transform.position.x:0.00}, Robot x {GameObject.Find("Robot").transform.position.x:0.00}, health bars: Player {Scenes.Bar("lifeScalePlayer"):0}%, Robot {Scenes.Bar("lifeScaleRobot"):0}%\n"));
				var closing = GameObject.Find("CurtainLeft").GetComponent<Animator>().bools.GetValueOrDefault("close");
				s.Append(GameObject.Find("ClosedCurtains") || closing ? "curtains closed, " : "").Append(FormattableString.Invariant($"spotlight {GameObject.Find("MainSpotlight").GetComponent<Light>().intensity:0.00}, time scale {Time.timeScale}\n"));
			}
			var music = GameObject.Find("MusicObject");
			if (music) s.Append(FormattableString.Invariant($"music volume {music.GetComponent<AudioSource>().volume:0.0}, "));
			return s.Append(FormattableString.Invariant($"camera target x {GameObject.Find("CamTarget").transform.position.x:0.00}")).ToString();
		}
	}
}
