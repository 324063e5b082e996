/*
 * Starts from Menu and checks the title drop, the music, the buttons, quitting, the random fight
 * level and the swaying camera target.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class MenuTests : Stage
{
	[Fact]
	public void TheTitleDropsInAndSettlesWithTheMusicAtFullVolume()
	{
		// The title parent starts at y 6 and has settled between 2 and 2.25 by ten seconds, then
		// stays still.
		game.Step("10");
		var y = Find("TitleParent").transform.position.y;
		Assert.InRange(y, 2f, 2.25f);
		game.Step("1");
		Assert.Equal(y, Find("TitleParent").transform.position.y);
		Assert.Equal(1f, Get<AudioSource>("MusicObject").volume);
	}

	[Fact]
	public void ReturnStartsAFightOnceTheCurtainOpens()
	{
		// An empty line is Return with nothing typed. Its one frame loads a fight level at the
		// end, but the fighters' inputs stay off until the curtain opens.
		game.Step("", 0);
		Assert.Contains(Application.loadedLevelName, Levels);
		Assert.False(Get<PlayerInput>("Player").enabled);
		game.Step("0.5");
		Assert.Contains("curtain", Engine.heard);
		Assert.InRange(Get<Light>("MainSpotlight").intensity, 0.1f, 0.5f);
		Assert.True(Get<PlayerInput>("Player").enabled && Get<RobotInput>("Robot").enabled && Get<CombatLogic>("GameLogic").enabled);
		Assert.False(Get<MeshRenderer>("StanceText").enabled);
		game.Step("1.1");
		Assert.True(Get<MeshRenderer>("StanceText").enabled);
		Assert.True(Get<Light>("MainSpotlight").intensity > 0.95f);
		Assert.True(Get<AudioSource>("MusicObject").volume < 0.11f);
	}

	[Fact]
	public void ControlsShowsTheTutorialAndBackHidesIt()
	{
		game.Step("(Controls)");
		Assert.True(Get<SpriteRenderer>("Tutorial").enabled);
		Assert.NotNull(Find("Back"));
		Assert.Null(Find("Title"));
		game.Step("(Back)");
		Assert.False(Get<SpriteRenderer>("Tutorial").enabled);
		Assert.Null(Find("Back"));
		Assert.NotNull(Find("Play"));
	}

	[Fact]
	public void ExitAndEscapeQuit()
	{
		game.Step("(Exit)");
		Assert.True(Engine.quit);
		// A new Player restarts Engine, which clears quit, before Escape is tried in the menu.
		new Player().Step("[Escape]");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void NewGameLoadsEachOfTheThreeLevelsAndQuitQuits()
	{
		var loaded = new HashSet<string>();
		// Each try starts a fresh game from Menu, with up to 60 tries to see all three levels.
		// Sorting by length, 11, 17 then 19 characters, matches Levels' order.
		for (int i = 0; i < 60 && loaded.Count < 3; i++)
		{
			new Player().Step("(New Game)", 0);
			loaded.Add(Application.loadedLevelName);
		}
		Assert.Equal(Levels, loaded.OrderBy(level => level.Length));
		new Player().Step("(Quit)");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheCameraFollowsATargetSwayingBetweenItsBounds()
	{
		float min = 0, max = 0;
		// 2400 frames are 40 game seconds. Min and max start at 0, the target's start x.
		for (int i = 0; i < 40 * 60; i++)
		{
			Engine.Frame();
			min = System.Math.Min(min, X("CamTarget"));
			max = System.Math.Max(max, X("CamTarget"));
		}
		Assert.InRange(min, -2.81f, -2.79f);
		Assert.InRange(max, 2.79f, 2.81f);
		var camera = Find("Main Camera").transform;
		var toTarget = Find("CamTarget").transform.position - camera.position;
		// The camera faces its target: the x/z ratio of the line to the target equals that of its
		// forward vector.
		Assert.Equal(toTarget.x / toTarget.z, camera.forward.x / camera.forward.z, 2);
	}
}
