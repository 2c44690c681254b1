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
	readonly EvListener<CmdDisplayNotification> onNote;

	public QuestTests()
	{
		Harness.boot();
		FW.addCmdListener(onPos = c => balls[c.ballID] = new Vector2(c.getXGame(), c.getYGame()));
		FW.addCmdListener(onDel = c => { balls.Remove(c.getBallID()); log.Add("del " + c.getBallID()); });
		FW.addCmdListener(onTurn = c => log.Add("turn" + (c.getIsDragModeON() ? " drag" : "")));
		FW.addCmdListener(onEnd = c => log.Add("end " + c.getStatus()));
		FW.addCmdListener(onNote = c => log.Add("note " + c.getText()));
	}

	public void Dispose()
	{
		FW.removeCmdListener(onPos);
		FW.removeCmdListener(onDel);
		FW.removeCmdListener(onTurn);
		FW.removeCmdListener(onEnd);
		FW.removeCmdListener(onNote);
	}

	/// Starts a mode at the given quest number the way the lobby does, then taps the start
	/// notices away.
	GameMode start(int location, int mode, int num)
	{
		GameMode m = Bill.Game.Game.get().getLocationByIndex(location).getMode(mode);
		m.setProgress(num);
		balls.Clear();
		FW.dispatchCmd(CmdGameModeStartReq.init(m, true, 0));
		Harness.frames(5);
		for (int i = 0; i < 3; i++) Harness.tap(Screen.width / 2f, Screen.height / 2f);
		log.Clear();
		return m;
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
		shot(-90f, 0.2f);
		Assert.Contains("del 16", log);
		Assert.True(shown("Points: 10/100"));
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
		Assert.True(shown("Drag the cue ball to place it"));
		Vector2 from = balls["0"];
		Vector3 a = screen(from.x, from.y), b = screen(from.x + 100f, from.y + 50f);
		Harness.drag(a.x, a.y, b.x, b.y, 10);
		Assert.Equal(from.x + 100f, balls["0"].x, 1);
		Assert.Equal(from.y + 50f, balls["0"].y, 1);
		Assert.False(shown("Drag the cue ball to place it"));
	}

	[Theory]
	[InlineData(1, "-24:0.25", "Shots left: 3")]
	[InlineData(2, "-159.75:0.2 27:0.35", "Balls: 1/2")]
	public void QuestIsWonByReachingItsTarget(int location, string shots, string midway)
	{
		start(location, 0, 0);
		string[] s = shots.Split(' ');
		for (int i = 0; i < s.Length; i++)
		{
			if (i == s.Length - 1) Assert.True(shown(midway));
			shot(float.Parse(s[i].Split(':')[0]), float.Parse(s[i].Split(':')[1]));
		}
		Assert.Equal("end COMPLETED", log[log.Count - 1]);
		Assert.True(shown("YOU WIN"));
	}

	[Theory]
	[InlineData(1, 3, "Shots left: 1")]
	[InlineData(2, 1, "Balls: 0/2")]
	public void QuestIsLostByRunningOutOfShots(int location, int misses, string beforeLast)
	{
		start(location, 0, 0);
		for (int i = 0; i < misses; i++)
		{
			if (i == misses - 1) Assert.True(shown(beforeLast));
			Assert.DoesNotContain("end FAILED", log);
			shot(180f, 0.1f);
		}
		Assert.Equal("end FAILED", log[log.Count - 1]);
	}

	[Fact]
	public void NewPlayerSeesTheStartQuestTipsUntilTheShot()
	{
		GameMode m = Bill.Game.Game.get().getLocationByIndex(0).getMode(0);
		m.setProgress(0);
		FW.dispatchCmd(CmdGameModeStartReq.init(m, true, 0));
		Harness.frames(5);
		Assert.True(shown("WELCOME"));
		Harness.tap(Screen.width / 2f, Screen.height / 2f);
		Assert.False(shown("WELCOME"));
		Assert.True(shown("Pull back and release to shoot"));
		Harness.tap(Screen.width / 2f, Screen.height / 2f);
		aim(180f);
		Assert.False(shown("Pull back and release to shoot"));
		Assert.True(shown("Turn the cue to aim"));
		hit(0.1f);
		Assert.False(shown("Turn the cue to aim"));
	}
}
