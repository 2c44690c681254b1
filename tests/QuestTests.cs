using System;
using System.Collections.Generic;
using Bill.Game;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// The quest-type modes (quest, training, points, table quests) played in the booted game the way a
/// player plays them: a tap on the table aims, the hitter knob dragged right and let go shoots.
/// Positions are the game's own quest positions; the shots were found once and are fixed.
/// </summary>
public class QuestTests : IDisposable
{
	readonly List<string> log = new List<string>();
	readonly Dictionary<string, Vector2> balls = new Dictionary<string, Vector2>();
	readonly EvListener<CmdIBallSetPos> onPos;
	readonly EvListener<CmdIBallDel> onDel;
	readonly EvListener<CmdNTurnBegins> onTurn;
	readonly EvListener<CmdGameModeEndNot> onEnd;

	public QuestTests()
	{
		Harness.boot();
		FW.addCmdListener(onPos = c => balls[c.ballID] = new Vector2(c.getXGame(), c.getYGame()));
		FW.addCmdListener(onDel = c => { balls.Remove(c.getBallID()); log.Add("del " + c.getBallID()); });
		FW.addCmdListener(onTurn = c => log.Add("turn" + (c.getIsDragModeON() ? " drag" : "")));
		FW.addCmdListener(onEnd = c => log.Add("end " + c.getStatus()));
	}

	public void Dispose()
	{
		FW.removeCmdListener(onPos);
		FW.removeCmdListener(onDel);
		FW.removeCmdListener(onTurn);
		FW.removeCmdListener(onEnd);
	}

	/// Starts a mode at the given quest number the way the lobby does, then taps the start
	/// notices away.
	void start(int location, int mode, int num)
	{
		GameMode m = Bill.Game.Game.get().getLocationByIndex(location).getMode(mode);
		m.setProgress(num);
		balls.Clear();
		closeMenus();
		FW.dispatchCmd(CmdPropertySelected.init(GameProps.getByID(GamePropertyType.CUES, 0)));
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
		FW.dispatchCmd(CmdGameModeStartReq.init(m, true, 0));
		Harness.frames(5);
		for (int i = 0; i < 3; i++) Harness.tap(Screen.width / 2f, Screen.height / 2f);
		log.Clear();
	}

	/// Closes what other screens left open over the game (shop, unlock and rate menus), as their
	/// own close buttons do.
	static void closeMenus()
	{
		List<IWndTransform> open = new List<IWndTransform>();
		foreach (IWndTransform w in (Window.stage as WndTransform).getChilds())
			if (w.name != "GameScreen" && w.name != "TopBarGame" && w.name != "ButBackWnd") open.Add(w);
		foreach (IWndTransform w in open) w.hasParent = false;
	}

	static Vector3 screen(float gx, float gy)
	{ return Camera.main.WorldToScreenPoint(new Vector3(BillCamera.gx2wx(gx), 0, BillCamera.gy2wz(gy))); }

	/// Touches the table 100 game units from the cue ball in the given direction (degrees, game axes).
	void aim(float deg)
	{
		Vector2 c = balls["0"];
		Vector3 p = screen(c.x + 100f * Mathf.Cos(deg * Mathf.PI / 180f), c.y + 100f * Mathf.Sin(deg * Mathf.PI / 180f));
		Harness.tap(p.x, p.y);
	}

	/// Drags the hitter knob from its rest place by the given share of its travel and lets go.
	static void hit(float power)
	{
		float x = Screen.width / 2f + Util.scaleY * (160f + 154f - 92.5f), y = Util.scaleY * 45f;
		Harness.drag(x, y, x + 185f * Util.scaleY * power, y, 10);
	}

	/// Aims, shoots and runs frames until the next turn begins or the mode ends.
	void shot(float deg, float power)
	{
		aim(deg);
		int n = log.Count;
		hit(power);
		for (int i = 0; i < 400 && !log.GetRange(n, log.Count - n).Exists(l => l.StartsWith("turn") || l.StartsWith("end")); i++) Harness.frames(10);
	}

	bool shown(string text) { return Harness.texts().Contains(text); }

	[Fact]
	public void StraightShotPocketsBallAndCounterMoves()
	{
		start(2, 4, 0);
		Assert.True(shown("Points: 0/100"));
		List<Vector2> circles = new List<Vector2>();
		EvListener<CmdPrimDraw> onPrim = c => { if (c.primType == PrimType.CIRCLE) circles.Add(new Vector2(c.xGame, c.yGame)); };
		FW.addCmdListener(onPrim);
		aim(-90f);
		FW.removeCmdListener(onPrim);
		// The prediction draws the cue ball where it meets ball 14, straight above it.
		Assert.NotEmpty(circles);
		Assert.Equal(380f, circles[circles.Count - 1].x, 0);
		Assert.Equal(171.1f + 2 * Phys.PhysWorld.BALL_RADIUS, circles[circles.Count - 1].y, 0);
		shot(-90f, 0.2f);
		Assert.Contains("del 16", log);
		Assert.True(shown("Points: 10/100"));
		Assert.InRange(balls["0"].y, 140f, 160f);   // without spin the cue ball follows ball 14
	}

	/// The spinner opens from the spin ball beside the hitter once the rank allows it; its tips
	/// lead through it and go once spin is set and the pad closed. The gadget tip shows too.
	[Fact]
	public void SpinSetOnTheSpinnerChangesTheShot()
	{
		CmdRank rank = CmdSingleton<CmdRank>.get();
		if (rank.getLevel() * 100 + rank.getLevelSec() < 103) FW.dispatchCmd(CmdRank.init(1, 3));
		start(2, 4, 0);
		// The first aim of a match also shows the tip of the first gadget in the row for a while.
		Assert.True(shown(GuiView.TutorialDesc.GetText("gadget1")));
		Harness.frames(120);
		Assert.False(shown(GuiView.TutorialDesc.GetText("gadget1")));
		aim(-90f);
		Assert.True(shown(GuiView.TutorialDesc.GetText("Spin")));
		Rect ball = Bill.Ui.WndSpinBall.get2().FindGui("spin_ball").guiTexture.GetScreenRect();
		float x = ball.x + ball.width / 2f, y = ball.y + ball.height / 2f;
		Harness.tap(x, y);
		Assert.True(shown(GuiView.TutorialDesc.GetText("Spin2")));
		Harness.drag(Screen.width / 2f, Screen.height / 2f, Screen.width / 2f, Screen.height / 2f - 100f, 8);
		Assert.True(shown(GuiView.TutorialDesc.GetText("Spin3")));
		Harness.tap(x, y);
		Assert.False(shown(GuiView.TutorialDesc.GetText("Spin3")));
		shot(-90f, 0.2f);
		Assert.Contains("del 16", log);
		Assert.InRange(balls["0"].y, 185f, 200f);   // with this spin it stops where it met ball 14
	}

	[Fact]
	public void PocketedCueBallIsFoulAndNextShotPlacesItByHand()
	{
		start(2, 4, 0);
		shot(-24.5f, 0.2f);
		Assert.Contains("del 0", log);
		Assert.True(shown("Foul: the cue ball went into a pocket"));
		Assert.Equal("turn drag", log[log.Count - 1]);
		Harness.tap(Screen.width / 2f, Screen.height / 2f);
		Harness.tap(Screen.width / 2f, Screen.height / 2f);
		Assert.True(shown(GuiView.TutorialDesc.GetText("Place")));
		Vector2 from = balls["0"];
		Vector3 a = screen(from.x, from.y), b = screen(from.x + 100f, from.y + 50f);
		Harness.drag(a.x, a.y, b.x, b.y, 10);
		Assert.Equal(from.x + 100f, balls["0"].x, 1);
		Assert.Equal(from.y + 50f, balls["0"].y, 1);
		Assert.False(shown(GuiView.TutorialDesc.GetText("Place")));
	}

	[Theory]
	[InlineData(1, "-24:0.25", "Shots left: 3")]
	[InlineData(2, "-159.75:0.2 27:0.35", "Balls: 1/2")]
	public void QuestIsWonByReachingItsTarget(int location, string shots, string midway)
	{
		start(location, 0, 0);
		// Three points short of the next XP level, so the win's 5 points carry over into it.
		int xp = CmdXP.initByPair(1, 12).getScalarValue();
		string[] s = shots.Split(' ');
		for (int i = 0; i < s.Length; i++)
		{
			if (i == s.Length - 1) Assert.True(shown(midway));
			shot(float.Parse(s[i].Split(':')[0]), float.Parse(s[i].Split(':')[1]));
		}
		Assert.Equal("end COMPLETED", log[log.Count - 1]);
		Assert.True(shown("YOU WIN"));
		Assert.Equal(xp + 5, CmdSingleton<CmdXP>.get().getScalarValue());
		Assert.Equal(2, CmdSingleton<CmdXP>.get().getLevel());
		Assert.Equal(CmdSingleton<CmdXP>.get().serialize(), Store.get().getString("xp", null));
	}

	[Theory]
	[InlineData(1, 0, 3, "Shots left: 1")]
	[InlineData(2, 0, 1, "Balls: 0/2")]
	[InlineData(1, 1, 1, "Balls: 0/3")]   // training
	[InlineData(3, 5, 3, "Shots left: 1")] // table quest
	public void QuestIsLostByRunningOutOfShots(int location, int mode, int misses, string beforeLast)
	{
		start(location, mode, 0);
		int xp = CmdSingleton<CmdXP>.get().getScalarValue();
		for (int i = 0; i < misses; i++)
		{
			if (i == misses - 1) Assert.True(shown(beforeLast));
			Assert.DoesNotContain("end FAILED", log);
			shot(180f, 0.1f);
		}
		Assert.Equal("end FAILED", log[log.Count - 1]);
		Assert.Equal(xp + 1, CmdSingleton<CmdXP>.get().getScalarValue());
		Assert.Equal(CmdSingleton<CmdXP>.get().serialize(), Store.get().getString("xp", null));
	}

	/// The screens a host run dumped, in order.
	static string[] dumps(string output)
	{ return output.Split(new[] { "# frame" }, StringSplitOptions.RemoveEmptyEntries); }

	static bool has(string dump, string text) { return dump.Contains("\"" + text + "\""); }

	/// A new player's first two tutorial steps, each in its own run of the game: the start menu,
	/// the aim tip until the cue turns, then the slide tip until the shot; in the second step the
	/// wheel tip until the wheel turns the cue.
	[Fact]
	public void NewPlayerSeesTheStartQuestTipsUntilDone()
	{
		string data = System.IO.Path.Combine(Harness.dataDir, "tips");
		string aim = GuiView.TutorialDesc.GetText("Shot"), wheel = GuiView.TutorialDesc.GetText("Shot2"), slide = GuiView.TutorialDesc.GetText("Shot3");
		string center = "tap " + str(Screen.width / 2f) + " " + str(Screen.height / 2f) + "\n";
		// The first step's lines: frames, dump, tap, tap, aim tap, drag, frames, dump.
		string[] step = tutorialStep(539.75f, 319.3f, (float)(Math.Atan2(109.1 - 319.3, 85.5 - 539.75) * 180 / Math.PI), 0.2f).Split('\n');
		string[] first = dumps(Harness.host(data, step[0] + "\ndump\n" + step[2] + "\ndump\n" + step[3] + "\n" + step[4] + "\ndump\n" + step[5] + "\nframes 30\ndump\nframes 600\n"));
		string welcome = GuiView.TutorialDesc.GetText("tut0Title");
		Assert.True(has(first[0], welcome));
		Assert.False(has(first[0], aim));
		Assert.False(has(first[1], welcome));
		Assert.True(has(first[1], aim));
		Assert.False(has(first[2], aim));
		Assert.True(has(first[2], slide));
		Assert.False(has(first[3], slide));

		Rect w = Bill.Ui.WndGame.get().FindWnd("Wheel").FindGui("CueWheelBack").guiTexture.GetScreenRect();
		float x = Screen.width - w.width / 2f, y = Screen.height / 2f;
		Vector3 p = screen(324.75f + 100f * Mathf.Cos(150f * Mathf.PI / 180f), 187.3f + 100f * Mathf.Sin(150f * Mathf.PI / 180f));
		string[] second = dumps(Harness.host(data, "frames 60\ndump\n" + center + center + "tap " + str(p.x) + " " + str(p.y) + "\ndump\ndrag " + str(x) + " " + str(y) + " " + str(x) + " " + str(y + 40f) + " 8\ndump\n"));
		Assert.True(has(second[0], GuiView.TutorialDesc.GetText("tut1Title")));
		Assert.True(has(second[1], wheel));
		Assert.False(has(second[2], wheel));
		Assert.True(has(second[2], slide));
	}

	/// The host script that plays one tutorial step: the start notices tapped away, then each shot
	/// (cue ball x, y, direction, power) aimed from where the cue ball stands.
	static string tutorialStep(params float[] shots)
	{
		string script = "frames 60\ndump\n";
		for (int i = 0; i < 2; i++) script += "tap " + str(Screen.width / 2f) + " " + str(Screen.height / 2f) + "\n";
		float x = Screen.width / 2f + Util.scaleY * (160f + 154f - 92.5f), y = Util.scaleY * 45f;
		for (int i = 0; i < shots.Length; i += 4)
		{
			Vector3 p = screen(shots[i] + 100f * Mathf.Cos(shots[i + 2] * Mathf.PI / 180f), shots[i + 1] + 100f * Mathf.Sin(shots[i + 2] * Mathf.PI / 180f));
			script += "tap " + str(p.x) + " " + str(p.y) + "\ndrag " + str(x) + " " + str(y) + " " + str(x + 185f * Util.scaleY * shots[i + 3]) + " " + str(y) + " 10\nframes 600\n";
		}
		return script + "dump\n";
	}

	static string str(float f) { return f.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }

	/// Text of the dumped object whose path ends with the given name, in the last dump that has it.
	static string dumped(string output, string name)
	{
		string res = null;
		foreach (string line in output.Split('\n'))
			if (line.StartsWith("_root/") && line.Split(' ')[0].EndsWith("/" + name) && line.Contains("\"")) res = line.Substring(line.IndexOf('"') + 1).TrimEnd('"');
		return res;
	}

	/// Three tutorial wins in a fresh player's data, each played in its own run of the game: each
	/// win pays its reward, the next run starts the next step, the third win completes the
	/// location's achievement (a rank step that pays 5 gold) and opens location 1 in the lobby.
	[Fact]
	public void ModeEndAwardsUnlocksAndSaves()
	{
		string data = System.IO.Path.Combine(Harness.dataDir, "mode-end");
		string first = Harness.host(data, tutorialStep(539.75f, 319.3f, (float)(Math.Atan2(109.1 - 319.3, 85.5 - 539.75) * 180 / Math.PI), 0.2f));
		Assert.Contains("\"" + GuiView.TutorialDesc.GetText("tut0Title") + "\"", first);
		Assert.Equal("YOU WIN", dumped(first, "titleTf"));
		Assert.Equal("20", dumped(first, "cashTf"));

		string second = Harness.host(data, tutorialStep(324.75f, 187.3f, -5.25f, 0.2f, 593.1f, 249.3f, 167.6f, 0.2f));
		Assert.Contains("\"Position_0_0_2\"", second);
		Assert.Equal("YOU WIN", dumped(second, "titleTf"));
		Assert.Equal("50", dumped(second, "cashTf"));
		Assert.Equal("0", dumped(second, "goldTf"));

		string third = Harness.host(data, tutorialStep(381.7f, 242.3f, 36.25f, 0.2f, 604.4f, 207.7f, -166.75f, 0.2f));
		Assert.Equal("YOU WIN", dumped(third, "titleTf"));
		Assert.Equal("80", dumped(third, "cashTf"));
		Assert.Equal("5", dumped(third, "goldTf"));

		string lobby = Harness.host(data, "frames 100\ndump\n");
		Assert.Equal("Rank 1", dumped(lobby, "tfRank"));
		Assert.Equal("80", dumped(lobby, "cashTf"));
		Assert.Equal("5", dumped(lobby, "goldTf"));
		string[] play = Array.Find(lobby.Split('\n'), l => l.StartsWith("_root/StartScreen/DownBar/ico_go ")).Split(' ');
		string locations = Harness.host(data, "frames 100\ntap " + str(int.Parse(play[1]) + int.Parse(play[3]) / 2f) + " " + str(int.Parse(play[2]) + int.Parse(play[4]) / 2f) + "\nframes 100\ndump\n");
		Assert.Equal("Bar 1", dumped(locations, "tfLocName"));
		Assert.Equal("Positions", dumped(locations, "RModePanel/tfTitle"));
	}
}

/// <summary>
/// The quest rules as the quest modes build them (QuestRulesInfo's descriptions, QuestRules on a
/// physics world holding the quest's balls), driven by the physics events a shot raises.
/// </summary>
public class QuestRulesTests : IDisposable
{
	readonly Phys.PhysWorld world = new Phys.PhysWorld();
	Rules.QuestRules rules;
	Interaction.UserController ctrl;
	readonly List<string> fouls = new List<string>();
	string success, outcome;

	public QuestRulesTests()
	{
		Harness.boot();
	}

	public void Dispose()
	{
		if (rules != null) rules.destroy();
		if (ctrl != null) ctrl.destroy();
		world.destroy();
	}

	/// The rules of a quest (location, mode, number) on a world holding its balls.
	void quest(int location, int mode, int num)
	{
		Rules.QuestRulesDesc desc = MelviNix.QuestRulesInfo.getQuestRules(location, mode, num, 0);
		List<Dictionary<string, object>> ci = new List<Dictionary<string, object>>();
		MelviNix.CollisionInfo8ka.addCollisionInfo(ci);
		List<MelviNix.FirstBallInfo> balls = new List<MelviNix.FirstBallInfo>();
		if (desc.position != null) MelviNix.QuestPositionInfo.setQuestPosition(balls, ci, desc.position);
		else balls.Add(new MelviNix.FirstBallInfo(0, 0, new Shared.MyVector2D(250f, 250f)));
		world.createField(ci);
		foreach (MelviNix.FirstBallInfo b in balls)
		{
			world.createBall(b.graphId, true);
			world.setBallPosition3(b.graphId, b.pos.x, b.pos.y);
		}
		ctrl = new Interaction.UserController("left", "Player1", world);
		rules = new Rules.QuestRules("left", world, ctrl, new Rules.CalcInsideBall(world), desc);
		rules.addEventListener<Rules.EventRulesFoul>(e => fouls.Add(e.foulState + ":" + e.descId));
		rules.addEventListener<Rules.EventRulesSuccess>(e => success = e.successState.ToString());
		rules.addEventListener<Rules.EventRulesWin>(e => outcome = "win");
		rules.addEventListener<Rules.EventRulesLoose>(e => outcome = "loose " + e.descId);
		rules.addEventListener<Rules.EventRulesNextPlayer>(e => outcome = e.foulAfterShoot ? "next after foul" : "next");
		rules.setRulesActive(true);
		rules.startGame_rules();
	}

	/// One shot: "hit N" (the cue ball first touches ball N), "in N" (ball N drops), "to N x y"
	/// (ball N rolls to x, y), then all stop and the move is finalized.
	void move(string events)
	{
		fouls.Clear();
		success = outcome = null;
		rules.startMove_rules();
		world.dispatchEvent(new Phys.EventMovementStart(Phys.PhysState.PHYS_STATE_HIT));
		foreach (string e in events.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] w = e.Trim().Split(' ');
			int id = int.Parse(w[1]);
			if (w[0] == "to") world.setBallPosition3(id, float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[3], System.Globalization.CultureInfo.InvariantCulture));
			else if (w[0] == "hit")
				world.dispatchEvent(new Phys.EventBallBallCollide(0, id, 1, 0, 0, 0, 0, 0, 0, 0, 0) { state = Phys.PhysState.PHYS_STATE_HIT });
			else
			{
				world.collision.removeBall(id);
				world.dispatchEvent(new Phys.EventBallInside(id, "p1", 0, 0, 1) { state = Phys.PhysState.PHYS_STATE_HIT });
			}
		}
		world.dispatchEvent(new Phys.EventBallAllStop { state = Phys.PhysState.PHYS_STATE_HIT });
		rules.finalizeMove();
	}

	[Theory]
	[InlineData(1, 0, "hit 7; hit 7, in 0", "1:0", "next after foul")]           // cue ball pocketed
	[InlineData(0, 0, "hit 7", "1:1[45]", "next after foul")]                     // nothing pocketed where every shot must pocket
	[InlineData(1, 0, "hit 7; hit 7; hit 7", "2:11", "loose 11")]                 // out of shots
	[InlineData(2, 0, "hit 9, in 1", "1:3|2:211", "loose 211")]                   // a stripe touched first, then out of shots
	[InlineData(2, 0, "", "1:202|2:211", "loose 211")]                            // no ball touched
	[InlineData(2, 4, "hit 16, in 16, in 0", "1:0", "next after foul")]           // points: cue ball pocketed
	public void FoulCases(int location, int mode, string shots, string lastFouls, string lastOutcome)
	{
		quest(location, mode, 0);
		foreach (string s in shots.Split(';')) move(s);
		Assert.Matches("^" + lastFouls + "$", string.Join("|", fouls));
		Assert.Equal(lastOutcome, outcome);
	}

	[Theory]
	[InlineData(1, 0, "hit 7, in 7", "SUCCESS_STATE_WIN", "win")]                  // all balls in
	[InlineData(2, 0, "hit 1, in 1", "SUCCESS_STATE_GOOD", null)]                  // a solid in keeps the turn
	[InlineData(2, 0, "hit 1, in 1; hit 2, in 2", "SUCCESS_STATE_WIN", "win")]     // the solids' target reached
	[InlineData(2, 4, "hit 16, in 16", "SUCCESS_STATE_GOOD", null)]                // points scored
	[InlineData(2, 4, "hit 3, in 3, in 4, in 6, in 16, in 14, in 13", "SUCCESS_STATE_WIN", "win")] // all balls in with the points
	public void SuccessCases(int location, int mode, string shots, string lastSuccess, string lastOutcome)
	{
		quest(location, mode, 0);
		foreach (string s in shots.Split(';')) move(s);
		Assert.Empty(fouls);
		Assert.Equal(lastSuccess, success);
		Assert.Equal(lastOutcome, outcome);
	}

	[Theory]
	[InlineData(1, 0, "hit 7, to 7 400 300, in 0", "0:210.75:276.3 7:678.45:109.1")] // a foul puts every ball back where the shot began
	[InlineData(1, 0, "hit 7, to 7 400 300", "0:210.75:276.3 7:400:300")]             // after a clean miss the balls stay where they stopped
	[InlineData(2, 4, "hit 16, to 16 400 300, in 0", "0:150:250 16:400:300")]          // a pocketed cue ball comes back at its spot, the rest stay
	public void BallPlacers(int location, int mode, string shot, string expected)
	{
		quest(location, mode, 0);
		move(shot);
		foreach (string b in expected.Split(' '))
		{
			string[] v = b.Split(':');
			Shared.MyVector2D pos = world.getBallPosition(int.Parse(v[0]));
			Assert.Equal(float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), pos.x, 2);
			Assert.Equal(float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture), pos.y, 2);
		}
	}

	[Fact]
	public void TrainingPutsANewBallOnASpotAfterEachPocket()
	{
		quest(1, 1, 0);
		int first = Array.Find(new[] { 1, 2, 3, 4, 5, 6, 7 }, id => world.getBallPosition(id) != null);
		move("hit " + first + ", in " + first);
		Assert.Equal("SUCCESS_STATE_GOOD", success);
		int next = Array.Find(new[] { 1, 2, 3, 4, 5, 6, 7 }, id => world.getBallPosition(id) != null);
		Assert.NotEqual(0, next);
		Shared.MyVector2D p = world.getBallPosition(next);
		Assert.Contains(p.x, new[] { 646.45f, 114f, 380.45f });
		Assert.Contains(p.y, new[] { 144.1f, 365.45f });
	}
}
