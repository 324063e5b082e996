/*
 * Plays fights through text lines and keypad keys and checks positions, states, health bars,
 * shots, sounds and the end of a fight. Fighter lanes are 3 apart: the player starts at -4.5 and
 * the robot at 4.5. Each test shares one static Engine, and Stage's constructor turns off parallel
 * runs.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

public class FightTests : Stage
{
	/// <summary>
	/// Stage's field initializer has already made a Player, which loads Menu and runs one frame, so
	/// StartFight begins from the menu.
	/// </summary>
	public FightTests() => StartFight();

	[Fact]
	public void TypedWordsMoveDodgeBlockShootStrikeAndTalk()
	{
		// A word line sends Return with the typed text and runs 61 frames. The player moves one
		// lane, from -4.5 to -1.5.
		game.Step("forward");
		Assert.Equal(-1.5f, X("Player"));
		game.Step("backward");
		Assert.Equal(-4.5f, X("Player"));
		// Passing 0 runs a single frame, so the state is read before it can change back.
		game.Step("dodge", 0);
		Assert.Equal(playerState.DODGE, Robert.currentPlayerState);
		game.Step("block", 0);
		Assert.Equal(playerState.BLOCK, Robert.currentPlayerState);
		game.Step("attack", 0);
		Assert.Equal(playerState.ATTACKING, Robert.currentPlayerState);
		game.Step("shoot", 0);
		Assert.Equal(playerState.SHOOTING, Robert.currentPlayerState);
		// Found by tag because Engine.Copy gives the fired copy its prefab's tag.
		Assert.NotNull(GameObject.FindGameObjectWithTag("ShotPlayer"));
		game.Step("hello");
		Assert.Equal("We shall fight, \nnot exchange pleasantries!", Bubble);
	}

	[Fact]
	public void TheKeypadMovesSwitchesBlocksDodgesStrikesAndShoots()
	{
		// Keypad4 moves the robot one lane toward the player, from 4.5 to 1.5.
		game.Step("[Keypad4]");
		Assert.Equal(1.5f, X("Robot"));
		game.Step("[Keypad6]");
		Assert.Equal(4.5f, X("Robot"));
		game.Step("[Keypad8]", 0);
		Assert.Equal(playerState.DODGE, Robot.currentRobotState);
		game.Step("[Keypad5]", 0);
		// The robot's shot starts at RobotShotPos, x 4.
		Assert.Equal(4f, GameObject.FindGameObjectWithTag("ShotRobot").transform.position.x);
		game.Step("[Keypad1]");
		// After Keypad1 (melee), the same keys block and strike where in the ranged stance they
		// dodged and shot. Keypad3 goes back to ranged.
		Assert.Equal("Melee", Get<TextMesh>("StanceText").text);
		Assert.Equal("meleeSet", Get<SpriteRenderer>("Stance").sprite.name);
		game.Step("[Keypad8]", 0);
		Assert.Equal(playerState.BLOCK, Robot.currentRobotState);
		game.Step("[Keypad5]", 0);
		Assert.Equal(playerState.ATTACKING, Robot.currentRobotState);
		game.Step("[Keypad3]");
		Assert.Equal("Ranged", Get<TextMesh>("StanceText").text);
	}

	[Fact]
	public void AMeleeStrikeInRangeHurtsAndKnocksBack()
	{
		game.Step("forward");
		game.Step("[Keypad4]");
		// This runs 32 frames, so the hit is checked before the robot is knocked back to 4.5,
		// which the next second shows. One strike costs 10% of the bar.
		game.Step("attack", 31);
		Assert.Equal(90f, Scenes.Bar("lifeScaleRobot"), 3);
		Assert.True(Get<Animator>("RobotModel").bools["damage"]);
		Assert.Contains("hitRobot", Engine.heard);
		Assert.NotNull(Bubble);
		game.Step("1");
		Assert.Equal(4.5f, X("Robot"));
		game.Step("[Keypad4]");
		game.Step("[Keypad1]");
		game.Step("[Keypad5]", 62);
		Assert.Equal(90f, Scenes.Bar("lifeScalePlayer"), 3);
		Assert.Contains("hitPlayer", Engine.heard);
		game.Step("1");
		Assert.Equal(-4.5f, X("Player"));
	}

	[Fact]
	public void AShotAppearsFliesAfterItsDelayAndIsGonePastTheEdge()
	{
		game.Step("shoot", 0);
		var shot = GameObject.FindGameObjectWithTag("ShotPlayer");
		Assert.Equal(-4f, shot.transform.position.x);
		// The fired copy starts hidden at PlayerShotPos, x -4, and is only shown and moving after
		// a second.
		Assert.False(shot.transform.FindChild("BulletPlayer").renderer.enabled);
		game.Step("1");
		Assert.True(shot.transform.FindChild("BulletPlayer").renderer.enabled);
		Assert.True(shot.transform.position.x > -4f);
		game.Step("1");
		// By the second second the shot has hit the robot and is destroyed, so the reference tests
		// false. A shot costs 5%.
		Assert.False(shot);
		Assert.Equal(95f, Scenes.Bar("lifeScaleRobot"), 3);
		game.Step("[Keypad5]");
		// 180 frames give the robot's shot time to reach the player.
		game.Step("3");
		Assert.Equal(95f, Scenes.Bar("lifeScalePlayer"), 3);
		Assert.Null(GameObject.FindGameObjectWithTag("ShotRobot"));
	}

	[Fact]
	public void HealthBarsShrinkAndMoveWithHealth()
	{
		game.Step("shoot");
		game.Step("[Keypad5]");
		game.Step("3");
		foreach (var (bar, y) in new[] { ("lifeScaleRobot", 2.734008f), ("lifeScalePlayer", 2.53354f) })
		{
			// 95% of the bar's start length is 0.95 × 0.00176627 ≈ 0.00167796, and 5% lost lowers
			// the bar by 0.01.
			Assert.Equal(0.95f * 0.00176627f, Find(bar).transform.localScale.z, 6);
			Assert.Equal(y - 0.01f, Find(bar).transform.position.y, 4);
		}
	}

	[Fact]
	public void AtZeroHealthTheWinnerIsShownAndPlayAgainStartsANewFight()
	{
		// Two moves put the player at 1.5, next to the robot at 4.5. Ten strikes at 10% each empty
		// the robot's bar.
		game.Step("right");
		game.Step("right");
		for (int i = 0; i < 10; i++) game.Step("attack");
		Assert.True(Get<CombatLogic>("GameLogic").gameOver);
		Assert.Null(Bubble);
		Assert.Equal("Robert", Get<TextMesh>("winTextAdaptable").text);
		Assert.Contains("Robert wins!", Engine.gui);
		game.Step("3");
		// The Win group starts at y 7 and after three seconds has dropped to about 4.5.
		Assert.InRange(Find("Win").transform.position.y, 4.4f, 4.62f);
		// The click fires in the single frame, and the new level loads at its end. The old level's
		// objects are destroyed, Win among them.
		game.Step("(Play Again)", 0);
		Assert.Contains(Application.loadedLevelName, Levels);
		Assert.Null(Find("Win"));
	}

	[Fact]
	public void HoldingTabPausesAndReleasingItResumes()
	{
		game.Step("1");
		// Tab is held for the whole step; the next Step clears Engine.key, which releases it.
		game.Step("[Tab]");
		Assert.NotNull(Find("ClosedCurtains"));
		Assert.False(Get<MeshRenderer>("StanceText").enabled);
		Assert.Equal(0f, Time.timeScale);
		game.Step("1");
		Assert.Null(Find("ClosedCurtains"));
		Assert.True(Get<MeshRenderer>("StanceText").enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EscapeClosesTheCurtainsAndGoesBackToTheMenu()
	{
		var music = Find("MusicObject");
		game.Step("1");
		game.Step("[Escape]");
		Assert.True(Get<Animator>("CurtainLeft").bools["close"] && Get<Animator>("CurtainRight").bools["close"]);
		Assert.False(Get<MeshRenderer>("StanceText").enabled);
		Assert.Contains(Application.loadedLevelName, Levels);
		game.Step("1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// The MusicObject carried from the menu into the fight compares equal to null once Menu is
		// loaded again. The one found now is at full volume.
		Assert.True(music == null);
		Assert.Equal(1f, Get<AudioSource>("MusicObject").volume);
	}

	[Fact]
	public void EachEventPlaysItsSound()
	{
		// Step clears Engine.heard first, so only clips played during this line count.
		void Hears(string line, params string[] clips)
		{
			game.Step(line);
			foreach (var clip in clips) Assert.Contains(clip, Engine.heard);
		}
		Hears("forward", "movePlayer");
		Hears("[Keypad4]", "moveRobot");
		Hears("attack", "meleePlayer", "hitRobot");
		Hears("dodge", "dodgePlayer");
		Hears("shoot", "shootPlayer");
		Hears("[Keypad8]", "dodgeRobot");
		Hears("[Keypad5]", "shootRobot");
		// Three seconds let the robot's shot from the line before reach the player.
		Hears("3", "hitPlayer");
		Hears("[Keypad1]", "switchRobot");
		Hears("[Keypad5]", "meleeRobot");
	}
}
