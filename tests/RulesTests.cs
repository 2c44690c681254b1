using System.Collections.Generic;
using Xunit;
using MelviNix;

public class RulesTests
{
	[Fact]
	public void Probe()
	{
		Game.GameMain g = GameAiSimple.createGame(1, 0, 0);
		Assert.NotNull(g);
	}
}
