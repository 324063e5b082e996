/*
 * Checks fight rules from the start of a fight: blocked moves, strikes that miss, dodged shots,
 * cooldowns and the typed-text buffer.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

public class RuleTests : Stage
{
	public RuleTests() => StartFight();

	[Fact]
	public void MovesStopAtTheEdgeAndAtTheOtherFighter()
	{
		// The player is already in the leftmost lane, so it stays at -4.5.
		game.Step("left");
		Assert.Contains("leftmost", Bubble);
		Assert.Equal(-4.5f, X("Player"));
		game.Step("forward");
		game.Step("[Keypad4]");
		game.Step("[Keypad4]");
		Assert.Equal(1.5f, X("Robot"));
		// With the player at -1.5 and the robot at 1.5, the next lane is taken.
		game.Step("forward");
		Assert.Contains("in my way", Bubble);
		Assert.Equal(-1.5f, X("Player"));
	}

	[Fact]
	public void AStrikeMissesOutOfRangeAndAgainstABlock()
	{
		// At -4.5 against 4.5 the robot is out of melee range.
		game.Step("attack");
		Assert.Equal(100f, Scenes.Bar("lifeScaleRobot"));
		game.Step("forward");
		game.Step("[Keypad4]");
		game.Step("[Keypad1]");
		game.Step("[Keypad8]", 0);
		game.Step("attack");
		Assert.Equal(100f, Scenes.Bar("lifeScaleRobot"));
		Assert.Equal(1.5f, X("Robot"));
	}

	[Fact]
	public void ADodgedShotDoesNoHarm()
	{
		game.Step("shoot");
		game.Step("[Keypad8]");
		game.Step("1");
		Assert.False(GameObject.FindGameObjectWithTag("ShotPlayer"));
		Assert.Equal(100f, Scenes.Bar("lifeScaleRobot"));
	}

	[Fact]
	public void StrikesAndShotsWaitOutTheirCooldowns()
	{
		game.Step("[Keypad1]");
		// A melee strike, then another half a second later is silent; one second after that it
		// plays again.
		game.Step("[Keypad5]", 0);
		game.Step("0.5");
		game.Step("[Keypad5]", 0);
		Assert.DoesNotContain("meleeRobot", Engine.heard);
		game.Step("1");
		game.Step("[Keypad5]", 0);
		Assert.Contains("meleeRobot", Engine.heard);
		game.Step("shoot");
		game.Step("shoot");
		Assert.DoesNotContain("shootPlayer", Engine.heard);
		game.Step("shoot");
		Assert.Contains("shootPlayer", Engine.heard);
	}

	[Fact]
	public void TypingKeepsTenLettersAndBackspaceErases()
	{
		// Setting Engine.typed and running frames directly feeds text without Return: only the
		// first ten letters are kept, and each \b erases one.
		Engine.typed = "abcdefghijkl";
		Engine.Frame();
		Assert.Equal("abcdefghij", Get<TextMesh>("playerInputText").text);
		Engine.typed = "\b\b";
		Engine.Frame();
		Assert.Equal("abcdefgh", Get<TextMesh>("playerInputText").text);
		// Return with nothing typed submits the buffer kept so far.
		game.Step("");
		Assert.Contains("abcdefgh", Bubble);
	}

	[Fact]
	public void UnknownWordsAndEmptyLinesGetAConfusedReply()
	{
		game.Step("xyzzy");
		Assert.Contains("xyzzy", Bubble);
		game.Step("hello");
		// An empty line gets its own reply, not the pleasantries one.
		game.Step("");
		Assert.DoesNotContain("pleasantries", Bubble);
		Assert.NotEmpty(Bubble);
	}
}
