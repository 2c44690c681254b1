using System.Collections.Generic;
using Game;
using Interaction;
using MelviNix;
using Rules;
using Xunit;

/// <summary>
/// The vs-AI quests (mode 2) and the quest positions, built as the game builds them in the booted
/// game (its text language and shop props).
/// </summary>
public class RulesTests
{
	public RulesTests()
	{
		Harness.boot();
	}

	[Theory]
	[InlineData(1, Condition.RULES_AI_SIMPLE)]
	[InlineData(3, Condition.RULES_AI_SIMPLE2)]
	public void AiBattleBuildsItsRulesAndStarts(int location, Condition condition)
	{
		Assert.Equal(condition, QuestRulesInfo.getQuestRules(location, 2, 0, 0).condition);
		GameMain game = GameAiSimple.createGame(location, 0, 0);
		Assert.Equal(2, ((ContainerRules)game.getRules()).getRulesCount());
		EventCtrlAttachBall attached = null;
		game.ctrl.addEventListener<EventCtrlAttachBall>(e => attached = e, 0);
		game.start(true);
		game.destroy();
		Assert.Equal(0, attached.ballId);
		Assert.False(attached.dragOn);
	}

	[Fact]
	public void QuestPositionPutsEachBallInPlace()
	{
		List<FirstBallInfo> balls = new List<FirstBallInfo>();
		List<Dictionary<string, object>> ci = new List<Dictionary<string, object>>();
		CollisionInfo8ka.addCollisionInfo(ci);
		QuestPositionInfo.setQuestPosition(balls, ci, "Position_2_3_1");
		FirstBallInfo b13 = balls.Find(b => b.ballId == 13);
		Assert.Equal(3, b13.graphId);
		Assert.Equal(380.05f, b13.pos.x);
		Assert.Equal(359.1f, b13.pos.y);

		GameMain game = new GameMain(balls, ci, 0);
		Assert.Equal(359.1f, game.world.getBallPosition(13).y);
		Assert.Equal(138.05f, game.world.getBallPosition(3).y);
		game.destroy();
	}
}
