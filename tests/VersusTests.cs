using System;
using System.Collections.Generic;
using System.Reflection;
using Bill.Game;
using Framework;
using Game;
using Phys;
using Rules;
using Xunit;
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

	/// Starts a mode the way the lobby does and returns the match BillGame built for it.
	void start(int location, int mode)
	{
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
		FW.dispatchCmd(CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(location).getMode(mode), true, 0));
		object fw = typeof(FW).GetField("singleton", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		var disps = (Dictionary<Type, object>)typeof(EventDispatcherBase).GetField("disps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fw);
		object disp = disps[typeof(CmdGameModeStartReq)];
		Delegate d = (Delegate)disp.GetType().GetField("evnt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(disp);
		foreach (Delegate x in d.GetInvocationList())
			if (x.Target != null && x.Target.GetType().FullName == "Bill.BillGame")
				game = (GameMain)x.Target.GetType().GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x.Target);
		game.world.addEventListener<EventBallInside>(e => { if (e.state == PhysState.PHYS_STATE_HIT) Console.WriteLine("DBG INSIDE " + e.id + " " + e.id2); });
		game.world.addEventListener<EventBallBallCollide>(e => { if (e.state == PhysState.PHYS_STATE_HIT) Console.WriteLine("DBG BB " + e.id1 + " " + e.id2); });
		game.getRules().addEventListener<EventRulesSuccess>(e => { if (game.world.getState() == PhysState.PHYS_STATE_HIT) Console.WriteLine("DBG SUCC " + e.successState + " foul=" + e.foulState + " desc=" + e.foulDescId); });
		listen<CmdNPocketSelectReq>(c => Console.WriteLine("DBG PREQ " + c.getPocketSelected()));
		listen<CmdNPocketSelected>(c => Console.WriteLine("DBG PSEL " + c.getPocketSelected()));
		listen<CmdNTurnBegins>(c => Console.WriteLine("DBG TURN " + c.getIsTurnOnViewer() + " " + c.getXgCueCenter() + "," + c.getYgCueCenter()));
	}

	static float sx(float gx) { return BillCamera.wx2sx(BillCamera.gx2wx(gx)); }
	static float sy(float gy) { return BillCamera.wz2sy(BillCamera.gy2wz(gy)); }

	/// Taps notices away, as a player does before aiming.
	static void dismissInfo()
	{
		for (int i = 0; i < 5 && UnityEngine.GameObject.Find("_root/GameScreen/GameInfo") != null; i++) { Harness.tap(640, 360); Harness.frames(2); }
	}

	/// Aims the cue ball at a table point by touching the table, pulls the hitter and lets go, then
	/// runs frames until the next turn of the player or the end of the match.
	void shoot(float gx, float gy, float tension)
	{
		dismissInfo();
		Console.WriteLine("DBG SHOOT " + game.world.getBallPosition(0).x + "," + game.world.getBallPosition(0).y);
		Shared.MyVector2D c = game.world.getBallPosition(0);
		float dx = gx - c.x, dy = gy - c.y, len = (float)Math.Sqrt(dx * dx + dy * dy);
		// The table aims from where the cue ball stood when the turn began.
		CmdNTurnBegins t = BillSM.getTurn();
		float k = 60;
		while (!(Math.Abs(t.getXgCueCenter() + dx / len * k - 380) < 300 && Math.Abs(t.getYgCueCenter() + dy / len * k - 250) < 145)) k /= 2;
		Harness.tap(sx(t.getXgCueCenter() + dx / len * k), sy(t.getYgCueCenter() + dy / len * k));
		UnityEngine.Bounds b = UnityEngine.GameObject.Find("_root/GameScreen/Hitter/slider_hit").GetComponent<UnityEngine.Renderer>().bounds;
		UnityEngine.Vector3 knob = UnityEngine.Camera.main.WorldToScreenPoint(b.center);
		Harness.drag(knob.x, knob.y, knob.x + tension * 185f * Util.scaleY, knob.y, 5);
		for (int i = 0, n = turns; i < 3000 && end == null && (turns == n || !BillSM.getIsTurnOnViewer()); i++) Harness.frames(10);
	}

	/// Puts a ball on the 8-ball table in line with pocket p3 and the cue ball behind it.
	void lineUpForP3(int ball)
	{
		int n = 0;
		for (int id = 1; id <= 15; id++)
			if (id != ball && game.world.getBallPosition(id) != null) game.world.setBallPosition3(id, 120 + 25 * n++, 385);
		game.world.setBallPosition3(ball, 600, 150);
		game.world.setBallPosition3(0, 549, 181.6f);
	}

	[Fact]
	public void EightBallGroupsAreAssignedAfterTheFirstLegalPocket()
	{
		List<VwrBallType> vwrTypes = new List<VwrBallType>();
		listen<CmdNVwrBallTypeChanged>(c => vwrTypes.Add(c.getBallType()));
		start(1, 3);
		Assert.Equal(new[] { VwrBallType.WHITE }, vwrTypes);
		lineUpForP3(1);
		shoot(600, 150, 0.3f);
		Assert.Null(game.world.getBallPosition(1));
		Assert.Equal(new[] { VwrBallType.WHITE, VwrBallType.MONOCHROMATIC }, vwrTypes);
		Assert.True(BillSM.getIsTurnOnViewer());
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
			Assert.True(game.world.getBallPosition(ball) == null, "ball " + ball + " turn " + turns + " " + string.Join("|", Harness.texts()));
		}
		Assert.True(BillSM.getTurn().getIsSelectLooza());
		lineUpForP3(8);
		dismissInfo();
		Harness.tap(sx(677), sy(110));
		shoot(600, 150, 0.3f);
		Assert.Equal(CmdGameModeEndNot.STATUS.COMPLETED, end.getStatus());
	}
}
