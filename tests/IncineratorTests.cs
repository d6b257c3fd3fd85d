/*
 * Runs the incinerator through its own update. Door command 2 leaves state 1 with the door at z
 * -0.7, and the command is reset to 0. Command 1 returns state 0 with the door at z 0. Command 3
 * enters state 2, which falls back to 0 within 31 seconds.
 */
using UnityEngine;
using Xunit;
using Yandere;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IncineratorTests
{
	[Fact]
	public void ClosesOpensAndBurnsThroughItsUpdate()
	{
		Main main = Game.Start();
		EngineLoop.Frames(3);
		incinerator inc = main.incinerator;
		inc.DoorCommand = 2;
		EngineLoop.Seconds(10f);
		Assert.Equal(1, inc.state);
		Assert.Equal(0, inc.DoorCommand);
		Assert.Equal(-0.7f, inc.doorR.transform.localPosition.z, 3);
		inc.DoorCommand = 1;
		EngineLoop.Seconds(10f);
		Assert.Equal(0, inc.state);
		Assert.Equal(0f, inc.doorR.transform.localPosition.z, 3);
		inc.DoorCommand = 3;
		EngineLoop.Frames(1);
		Assert.Equal(2, inc.state);
		EngineLoop.Seconds(31f);
		Assert.Equal(0, inc.state);
		Assert.Empty(EngineLoop.exceptions);
	}
}
