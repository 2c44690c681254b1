using System;
using System.Collections.Generic;
using Bill.Game;
using Framework;
using Game;
using MelviNix;
using Phys;
using Rules;
using Xunit;
using BallType = Rules.BallType;
using VwrBallType = Bill.Game.BallType;

/// <summary>
/// The versus-AI modes played from their start request to their end notice through the table,
/// the hitter and the pocket markers: vs AI (mode 2) and 8-ball vs AI (mode 3).
/// </summary>
public class VersusTests : IDisposable
{
	readonly List<Action> unlisten = new List<Action>();
	CmdGameModeEndNot end;
	int turns;
	GameMain game;

	public VersusTests()
	{
		Harness.boot();
		listen<CmdGameModeEndNot>(c => end = c);
		listen<CmdNTurnBegins>(c => turns++);
	}

	public void Dispose()
	{
		foreach (Action a in unlisten) a();
	}

	void listen<T>(EvListener<T> l) where T : class
	{
		FW.addCmdListener(l);
		unlisten.Add(() => FW.removeCmdListener(l));
	}

	/// Starts a mode the way the lobby does, after turning down any offer left open over the
	/// screen, and keeps the match BillGame built for it.
	void start(int location, int mode)
	{
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
		UnityEngine.Transform b;
		for (int i = 0; i < 5 && (b = find(UnityEngine.GameObject.Find("_root").transform, "but_reject")) != null; i++)
		{
			UnityEngine.Vector3 p = drawnAt(b);
			Harness.tap(p.x, p.y);
		}
		FW.dispatchCmd(CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(location).getMode(mode), true, 0));
		game = Harness.match();
	}

	static float sx(float gx) { return BillCamera.wx2sx(BillCamera.gx2wx(gx)); }
	static float sy(float gy) { return BillCamera.wz2sy(BillCamera.gy2wz(gy)); }

	/// Where an object's art is drawn, in screen pixels.
	static UnityEngine.Vector3 drawnAt(string path) { return drawnAt(UnityEngine.GameObject.Find(path).transform); }
	static UnityEngine.Vector3 drawnAt(UnityEngine.Transform t)
	{
		return UnityEngine.Camera.main.WorldToScreenPoint(t.GetComponent<UnityEngine.Renderer>().bounds.center);
	}

	/// An active object of that name under t.
	static UnityEngine.Transform find(UnityEngine.Transform t, string name)
	{
		if (!t.gameObject.activeInHierarchy) return null;
		if (t.name == name) return t;
		foreach (UnityEngine.Transform c in t)
		{
			UnityEngine.Transform r = find(c, name);
			if (r != null) return r;
		}
		return null;
	}

	/// Taps notices and the achievement list away, as a player does before aiming.
	static void dismissInfo()
	{
		for (int i = 0; i < 5 && (UnityEngine.GameObject.Find("_root/GameScreen/GameInfo") != null || UnityEngine.GameObject.Find("_root/GameScreen/AchiveMenu") != null); i++)
		{
			Harness.tap(640, 360);
			Harness.frames(2);
		}
	}

	/// Aims the cue ball at a table point by touching the table, pulls the hitter and lets go, then
	/// runs frames until the next turn of the player or the end of the match.
	void shoot(float gx, float gy, float tension)
	{
		dismissInfo();
		Shared.MyVector2D c = game.world.getBallPosition(0);
		float dx = gx - c.x, dy = gy - c.y, len = (float)Math.Sqrt(dx * dx + dy * dy);
		// The table aims from where the cue ball stood when the turn began.
		CmdNTurnBegins t = BillSM.getTurn();
		float k = 60;
		while (!(Math.Abs(t.getXgCueCenter() + dx / len * k - 380) < 300 && Math.Abs(t.getYgCueCenter() + dy / len * k - 250) < 145)) k /= 2;
		Harness.tap(sx(t.getXgCueCenter() + dx / len * k), sy(t.getYgCueCenter() + dy / len * k));
		UnityEngine.Vector3 knob = drawnAt("_root/GameScreen/Hitter/slider_hit");
		Harness.drag(knob.x, knob.y, knob.x + tension * 185f * Util.scaleY, knob.y, 5);
		for (int i = 0, n = turns; i < 3000 && end == null && (turns == n || !BillSM.getIsTurnOnViewer()); i++) Harness.frames(10);
	}

	/// Puts a ball on the 8-ball table in line with a pocket, the cue ball 60 behind it and the other
	/// balls in a row along the far cushion.
	void lineUp(int ball, float bx, float by, float px, float py)
	{
		int n = 0;
		for (int id = 1; id <= 15; id++)
			if (id != ball && game.world.getBallPosition(id) != null) game.world.setBallPosition3(id, 120 + 25 * n++, py < 250 ? 385 : 115);
		float dx = px - bx, dy = py - by, len = (float)Math.Sqrt(dx * dx + dy * dy);
		game.world.setBallPosition3(ball, bx, by);
		game.world.setBallPosition3(0, bx - dx / len * 60, by - dy / len * 60);
	}
	void lineUpForP3(int ball) { lineUp(ball, 600, 150, 692.25f, 92.8f); }

	/// A soft shot of the cue ball the way that is clearest of the other balls.
	void miss()
	{
		Shared.MyVector2D c = game.world.getBallPosition(0);
		float best = -1, bx = 0, by = 0;
		for (int a = 0; a < 16; a++)
		{
			float dx = (float)Math.Cos(a * Math.PI / 8), dy = (float)Math.Sin(a * Math.PI / 8), clear = 1000;
			for (int id = 1; id < 24; id++)
			{
				Shared.MyVector2D b = game.world.getBallPosition(id);
				if (b == null) continue;
				float along = (b.x - c.x) * dx + (b.y - c.y) * dy, off = Math.Abs((b.x - c.x) * dy - (b.y - c.y) * dx);
				if (along > 0 && off < clear) clear = off;
			}
			if (clear > best) { best = clear; bx = c.x + dx * 40; by = c.y + dy * 40; }
		}
		shoot(bx, by, 0.05f);
	}

	[Theory]
	[InlineData(1, Condition.RULES_AI_SIMPLE, "You        0 : 1        Opponent")] // simple rules: the top bar counts each side's balls
	[InlineData(3, Condition.RULES_AI_SIMPLE2, "You:")] // hard rules (groups, fouls): the top bar shows each side's group as bars
	public void VersusAiShootsAfterThePlayersMissAndTheMatchEndsWithAWinner(int location, Condition condition, string bar)
	{
		Assert.Equal(condition, QuestRulesInfo.getQuestRules(location, 2, 0, 0).condition);
		int aiShots = 0;
		bool aiTurn = false;
		listen<CmdNTurnBegins>(c => aiTurn = !c.getIsTurnOnViewer());
		start(location, 2);
		game.world.addEventListener<EventMovementStart>(e => { if (e.state == PhysState.PHYS_STATE_HIT && aiTurn) aiShots++; });
		// Balls by the pockets and round the middle, the cue ball in the middle.
		float[] spots = { 95, 118, 380, 108, 666, 118, 666, 380, 380, 392, 95, 381, 200, 180, 560, 180, 200, 320, 560, 320, 280, 250, 480, 250 };
		int n = 0;
		for (int id = 1; id < 24; id++)
			if (game.world.getBallPosition(id) != null) { game.world.setBallPosition3(id, spots[n], spots[n + 1]); n += 2; }
		game.world.setBallPosition3(0, 380, 250);
		miss();
		Assert.Equal(1, aiShots);
		Assert.Contains(bar, Harness.texts());
		for (int i = 0; i < 20 && end == null; i++) miss();
		Assert.Equal(CmdGameModeEndNot.STATUS.FAILED, end.getStatus());
		Assert.Equal(GuiView.GameLocalize.GetText("opponentWin"), end.getStatusText());
	}

	[Theory]
	[InlineData(true)] // the player pockets a solid
	[InlineData(false)] // the player misses and the AI, with the cue ball in hand, pockets a stripe first
	public void EightBallGroupsAreAssignedAfterTheFirstLegalPocket(bool byPlayer)
	{
		List<VwrBallType> vwrTypes = new List<VwrBallType>();
		listen<CmdNVwrBallTypeChanged>(c => vwrTypes.Add(c.getBallType()));
		start(1, 3);
		Assert.Equal(new[] { VwrBallType.WHITE }, vwrTypes);
		lineUpForP3(1);
		if (byPlayer)
		{
			shoot(600, 150, 0.3f);
			Assert.Null(game.world.getBallPosition(1));
		}
		else
		{
			game.world.setBallPosition3(0, 300, 250);
			miss();
		}
		Assert.Equal(VwrBallType.MONOCHROMATIC, vwrTypes[1]);
	}

	[Fact]
	public void EightBallBlackPocketedBeforeTheGroupLoses()
	{
		start(1, 3);
		lineUpForP3(1);
		shoot(600, 150, 0.3f);
		lineUpForP3(8);
		shoot(600, 150, 0.3f);
		Assert.Equal(CmdGameModeEndNot.STATUS.FAILED, end.getStatus());
		Assert.Equal(View.FoulDesc.getFoulById(6, null, true), end.getStatusText());
	}

	[Fact]
	public void EightBallLegalBlackInTheCalledPocketWins()
	{
		start(1, 3);
		for (int ball = 1; ball <= 7; ball++)
		{
			lineUpForP3(ball);
			shoot(600, 150, 0.3f);
			Assert.Null(game.world.getBallPosition(ball));
		}
		Assert.True(BillSM.getTurn().getIsSelectLooza());
		lineUp(8, 160, 350, 67.7f, 406.5f);
		dismissInfo();
		UnityEngine.Vector3 marker = drawnAt("_root/GameScreen/HighlightedPockz/pocket5");
		Harness.tap(marker.x, marker.y);
		shoot(67.7f, 406.5f, 0.3f);
		Assert.Equal(CmdGameModeEndNot.STATUS.COMPLETED, end.getStatus());
	}

	// The rule parts these matches rest on, driven by the world events a shot sends.

	static PhysWorld world = new PhysWorld();

	static void pocket(string ids, string pocketId = "p1")
	{
		if (ids == "") return;
		foreach (string id in ids.Split(','))
		{
			EventBallInside e = new EventBallInside(int.Parse(id), pocketId, 0, 0, 0);
			e.state = PhysState.PHYS_STATE_HIT;
			world.dispatchEvent(e);
		}
	}

	static void collide(int id)
	{
		EventBallBallCollide e = new EventBallBallCollide(0, id, 1, 0, 0, 0, 0, 0, 0, 0, 0);
		e.state = PhysState.PHYS_STATE_HIT;
		world.dispatchEvent(e);
	}

	[Theory]
	[InlineData("8ball", BallType.BALL_NONE, "1,2,9", false, "me BALL_SOLID,opp BALL_STRIPE")]
	[InlineData("8ball", BallType.BALL_NONE, "1,9", false, "")] // a tie leaves the table open
	[InlineData("8ball", BallType.BALL_NONE, "1", true, "")] // a foul leaves it open
	[InlineData("8ball", BallType.BALL_NONE, "1,2,3,4,5,6,7", true, "me BALL_STRIPE,opp BALL_BLACK")]
	[InlineData("8ball", BallType.BALL_NONE, "1,2,3,4,5,6,7,9,10,11,12,13,14,15", true, "me BALL_BLACK,opp BALL_BLACK")]
	[InlineData("8ball", BallType.BALL_SOLID, "1,2,3,4,5,6,7", false, "me BALL_BLACK")]
	[InlineData("8ball", BallType.BALL_SOLID, "9,10,11,12,13,14,15", false, "opp BALL_BLACK")]
	[InlineData("8ball", BallType.BALL_BLACK, "1,2,3,4,5,6,7,9,10,11,12,13,14,15", false, "opp BALL_BLACK")]
	[InlineData("vs2", BallType.BALL_NONE, "9", false, "me BALL_STRIPE,opp BALL_SOLID")]
	[InlineData("vs2", BallType.BALL_NONE, "9", true, "")]
	[InlineData("vs2", BallType.BALL_SOLID, "1,2,3,4,5,6,7", false, "")] // no move onto the black
	public void TypeSelecterGivesGroupsFromThePocketedBalls(string rules, BallType current, string pocketed, bool foul, string expected)
	{
		TypeBallCalculator tbc = new TypeBallCalculator(world);
		ITypeSelecter sel = rules == "8ball" ? new BallTypeSelecter(tbc, 7, 7) : (ITypeSelecter)new Vs2TypeSelecter(tbc, 4, 4);
		List<string> chosen = new List<string>();
		sel.addEventListener<EventRulesTypeChoose>(e => chosen.Add((e.isMe ? "me " : "opp ") + e.ballType));
		sel.setBallType(current);
		pocket(pocketed);
		sel.finalizeMoveSelecter(foul);
		tbc.destroy();
		Assert.Equal(expected, string.Join(",", chosen));
	}

	[Fact]
	public void TypeBallCalculatorCountsRealPocketsAndTakesOffBallsPutBack()
	{
		TypeBallCalculator tbc = new TypeBallCalculator(world);
		pocket("1,2,9,8");
		EventBallInside ai = new EventBallInside(3, "p1", 0, 0, 0);
		ai.state = PhysState.PHYS_STATE_AI;
		world.dispatchEvent(ai);
		world.dispatchEvent(new EventBallCreated(2, PhysState.PHYS_STATE_HIT, false));
		world.dispatchEvent(new EventBallCreated(4, PhysState.PHYS_STATE_HIT, true));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { tbc.getInsideBalls(BallType.BALL_SOLID), tbc.getInsideBalls(BallType.BALL_STRIPE), tbc.getInsideBalls(BallType.BALL_BLACK) });
		tbc.destroy();
	}

	[Theory]
	[InlineData(BallType.BALL_SOLID, true, null, 1, "p1", false, "")] // on the break the black is no foul
	[InlineData(BallType.BALL_SOLID, false, null, 1, "p1", false, "6")] // before the group is done
	[InlineData(BallType.BALL_BLACK, false, "p3", 8, "p1", false, "8")] // not in the called pocket
	[InlineData(BallType.BALL_BLACK, false, "p3", 1, "p3", false, "9")] // the black not hit first
	[InlineData(BallType.BALL_BLACK, false, "p3", 8, "p3", true, "7")] // the cue ball follows it
	[InlineData(BallType.BALL_BLACK, false, "p3", 8, "p3", false, "")]
	[InlineData(BallType.BALL_BLACK, false, null, 8, "p5", false, "")] // before any call, any pocket
	public void BlackInsideLosesOnAnIllegalBlack(BallType group, bool firstMove, string called, int firstHit, string blackPocket, bool cueToo, string expected)
	{
		CalcInsideBall ins = new CalcInsideBall(world);
		Interaction.ContainerController ctrl = new Interaction.ContainerController();
		BlackInside bi = new BlackInside(world, ins, ctrl);
		List<string> fouls = new List<string>();
		bi.addEventListener<EventRulesFoul>(e => fouls.Add(e.descId.ToString()));
		bi.setBallType(group);
		if (!firstMove) bi.endFirstMoveFoul();
		if (called != null) ctrl.dispatchEvent(new Interaction.EventCtrlPocket(called));
		world.dispatchEvent(new EventMovementStart(PhysState.PHYS_STATE_HIT));
		bi.moveStart();
		collide(firstHit);
		pocket("8", blackPocket);
		if (cueToo) pocket("0", "p2");
		bi.moveFinish2();
		bi.destroy();
		ins.destroy();
		Assert.Equal(expected, string.Join(",", fouls));
	}

	[Theory]
	[InlineData(BallType.BALL_NONE, 8, "200")] // the black first on an open table
	[InlineData(BallType.BALL_NONE, 1, "")]
	[InlineData(BallType.BALL_SOLID, 9, "3")]
	[InlineData(BallType.BALL_STRIPE, 1, "203")]
	[InlineData(BallType.BALL_BLACK, 1, "200")]
	[InlineData(BallType.BALL_SOLID, 1, "")]
	[InlineData(BallType.BALL_SOLID, -1, "202")] // no ball hit
	public void OneTypeCollideWantsTheOwnGroupHitFirst(BallType group, int firstHit, string expected)
	{
		OneTypeCollide otc = new OneTypeCollide(world);
		List<string> fouls = new List<string>();
		otc.addEventListener<EventRulesFoul>(e => fouls.Add(e.descId.ToString()));
		otc.setBallType(group);
		otc.moveStart();
		if (firstHit >= 0) { collide(firstHit); collide(8); }
		otc.moveFinish2();
		otc.destroy();
		Assert.Equal(expected, string.Join(",", fouls));
	}

	[Theory]
	[InlineData(false, BallType.BALL_NONE, true, "1,8", SuccessState.SUCCESS_STATE_WIN)] // the black on the break
	[InlineData(false, BallType.BALL_NONE, false, "9", SuccessState.SUCCESS_STATE_GOOD)]
	[InlineData(true, BallType.BALL_NONE, false, "9", SuccessState.SUCCESS_STATE_NORM)] // vs: the turn passes
	[InlineData(false, BallType.BALL_SOLID, false, "9", SuccessState.SUCCESS_STATE_NONE)]
	[InlineData(false, BallType.BALL_SOLID, false, "9,3", SuccessState.SUCCESS_STATE_GOOD)]
	[InlineData(false, BallType.BALL_BLACK, false, "8", SuccessState.SUCCESS_STATE_WIN)]
	public void OneTypeInsideCountsTheOwnGroup(bool weak, BallType group, bool firstMove, string pocketed, SuccessState expected)
	{
		CalcInsideBall ins = new CalcInsideBall(world);
		OneTypeInside oti = new OneTypeInside(ins, weak);
		oti.setBallType(group);
		if (!firstMove) oti.endFirstMoveSuccess();
		world.dispatchEvent(new EventMovementStart(PhysState.PHYS_STATE_HIT));
		pocket(pocketed);
		SuccessState res = oti.moveFinish().res;
		oti.destroy();
		ins.destroy();
		Assert.Equal(expected, res);
	}

	[Theory]
	[InlineData(true, 2, false, "205")] // a break needs three balls at cushions
	[InlineData(true, 3, false, "")]
	[InlineData(true, 0, true, "")] // or a pocket
	[InlineData(false, 0, false, "201")] // later, a cushion after the first hit
	[InlineData(false, 1, false, "")]
	public void NeedWallFoulWantsCushionsAfterTheFirstHit(bool firstMove, int cushionBalls, bool pocketed, string expected)
	{
		NeedWallFoul nwf = new NeedWallFoul(world, firstMove);
		List<string> fouls = new List<string>();
		nwf.addEventListener<EventRulesFoul>(e => fouls.Add(e.descId.ToString()));
		nwf.moveStart();
		world.dispatchEvent(new EventBallWallCollide(0, 1, 0, 0, 0, 0, 1, CollisionType.COLLISION_NORMAL, "Segment"));
		collide(1);
		for (int id = 1; id <= cushionBalls; id++) world.dispatchEvent(new EventBallWallCollide(id, 1, 0, 0, 0, 0, 1, CollisionType.COLLISION_NORMAL, "Segment"));
		if (pocketed) pocket("1");
		nwf.moveFinish2();
		nwf.destroy();
		Assert.Equal(expected, string.Join(",", fouls));
	}

	[Theory]
	[InlineData(BallType.BALL_SOLID, "9,10,11,12", "206")] // vs hard: the opponent's last ball went in
	[InlineData(BallType.BALL_SOLID, "9,10,11", "")]
	[InlineData(BallType.BALL_NONE, "9,10,11,12", "")]
	public void OneTypeLastInsideFoulsOnTheOpponentsLastBall(BallType group, string pocketed, string expected)
	{
		TypeBallCalculator tbc = new TypeBallCalculator(world);
		OneTypeLastInside otl = new OneTypeLastInside(tbc, 4);
		List<string> fouls = new List<string>();
		otl.addEventListener<EventRulesFoul>(e => fouls.Add(e.descId.ToString()));
		otl.setBallType(group);
		pocket(pocketed);
		otl.moveFinish2();
		tbc.destroy();
		Assert.Equal(expected, string.Join(",", fouls));
	}
}
