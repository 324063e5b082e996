using UnityEngine;
using Xunit;

public class MenuTests : Stage
{
	[Fact]
	public void ReturnStartsAFightOnceTheCurtainOpens()
	{
		game.Step("");
		Assert.Contains(Application.loadedLevelName, Levels);
		Assert.True(Get<PlayerInput>("Player").enabled && Get<RobotInput>("Robot").enabled && Get<CombatLogic>("GameLogic").enabled);
	}
}
