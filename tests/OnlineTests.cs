using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using Bill.Game;
using com.renvoto.gameplus;
using Framework;
using Game;
using Xunit;

/// <summary>
/// Online play through the relay (stubs/Relay) that the harness starts: the in-process game holds
/// one seat, the test plays the other by speaking the relay's protocol and the game's messages.
/// </summary>
public class OnlineTests : IDisposable
{
	readonly List<Action> unlisten = new List<Action>();
	readonly Seat seat;
	CmdGameModeEndNot end;
	GameMode started;
	int turns, hits;

	public OnlineTests()
	{
		Harness.boot();
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		Gameplus.getAuth().signIn(0);
		Harness.frames(3);
		listen<CmdGameModeEndNot>(c => end = c);
		listen<CmdGameModeStartReq>(c => started = c.getMode());
		listen<CmdNTurnBegins>(c => turns++);
		listen<CmdNCueHitRq>(c => hits++);
		seat = new Seat();
	}

	public void Dispose()
	{
		seat.Dispose();
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		pump(() => false, 5);
		rejectOffers();
		foreach (Action a in unlisten) a();
	}

	void listen<T>(EvListener<T> l) where T : class
	{
		FW.addCmdListener(l);
		unlisten.Add(() => FW.removeCmdListener(l));
	}

	/// The other player: relay lines in, the game's JSON messages numbered the way MpMsg numbers them.
	class Seat : IDisposable
	{
		readonly TcpClient c = new TcpClient("127.0.0.1", Harness.relayPort);
		readonly StreamWriter w;
		public readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		public readonly List<JSONObject> msgs = new List<JSONObject>();
		int snd = -1, rec = -1;
		public Seat()
		{
			w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\n" };
			StreamReader r = new StreamReader(c.GetStream());
			new System.Threading.Thread(() => { try { string l; while ((l = r.ReadLine()) != null) lines.Enqueue(l); } catch (IOException) { } }) { IsBackground = true }.Start();
			send("HELLO p2 Bob");
			// The relay answers a leave, so once the answer is in, it knows the seat.
			send("LEAVE");
			string l = null;
			for (int i = 0; i < 400 && l != "_onMultRoomDisconnected "; i++)
				if (!lines.TryDequeue(out l)) System.Threading.Thread.Sleep(5);
		}
		public void send(string l) { w.WriteLine(l); }
		/// A new room numbers its messages from 0 again.
		public void newRoom() { snd = rec = -1; msgs.Clear(); }
		/// A reliable message with these string fields.
		public void msg(params string[] kv)
		{
			JSONObject o = new JSONObject();
			for (int i = 0; i < kv.Length; i += 2) o.AddField(kv[i], kv[i + 1]);
			o.AddField("snd", ++snd);
			o.AddField("rlb", true);
			o.AddField("rec", rec);
			send("MSG 0 " + o.ToString());
		}
		/// Reads what has come; the game's messages are kept in msgs.
		public void read(List<string> all)
		{
			string l;
			while (lines.TryDequeue(out l))
			{
				all.Add(l);
				if (!l.StartsWith("_onMultRealTimeMessageReceived ")) continue;
				JSONObject o = new JSONObject(l.Substring(l.IndexOf(' ') + 1));
				if (o.GetField("rlb").b) rec = Math.Max(rec, (int)o.GetField("snd").n);
				msgs.Add(o);
			}
		}
		public JSONObject last(string cmd) { return msgs.FindLast(o => o.GetField("cmd").str == cmd); }
		public void Dispose() { c.Close(); }
	}

	readonly List<string> relayLines = new List<string>();
	/// Runs frames, letting the relay's lines in, until the condition holds.
	void pump(Func<bool> until, int max = 300)
	{
		for (int i = 0; i < max && !until(); i++)
		{
			Harness.frames(1);
			System.Threading.Thread.Sleep(5);
			seat.read(relayLines);
		}
	}

	/// The lobby's PLAY of mode 6 at a location and the seat asking for the same room; the seat
	/// answers the game's "info" with a rand0 that makes the game move first or not (the lower
	/// rand0 seeds the rack, so a game moving first gets the same rack every run).
	void matchPvp(int location, bool gameFirst)
	{
		seat.newRoom();
		started = null;
		end = null;
		seat.send("AUTO " + location + " 0");
		typeof(GuiView.LobbyScreen).GetMethod("startMode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(GuiView.LobbyScreen.get(), new object[] { location, 6 });
		pump(() => seat.last("info") != null);
		int rand0 = Convert.ToInt32(seat.last("info").GetField("rand0").str);
		seat.msg("cmd", "info", "cueId", "0", "flagId", "", "rand0", gameFirst ? "-1000000" : (rand0 + 1000).ToString());
		pump(() => started != null && BillSM.getTurn() != null);
	}

	static string enc(float v) { return Shared.UsefulFunc.encode(v); }
	static float dec(JSONObject o, string f) { return Shared.UsefulFunc.decode(o.GetField(f).str); }

	/// The active objects of that name under t.
	static void find(UnityEngine.Transform t, string name, List<UnityEngine.Transform> res)
	{
		if (!t.gameObject.activeInHierarchy) return;
		if (t.name == name) res.Add(t);
		foreach (UnityEngine.Transform c in t) find(c, name, res);
	}

	/// Offers a rank step left open over the screen (new items, a sale) are turned down.
	static void rejectOffers()
	{
		List<UnityEngine.Transform> rejects = new List<UnityEngine.Transform>();
		find(UnityEngine.GameObject.Find("_root").transform, "but_reject", rejects);
		foreach (UnityEngine.Transform b in rejects)
		{
			UnityEngine.Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(b.GetComponent<UnityEngine.Renderer>().bounds.center);
			Harness.tap(p.x, p.y);
		}
	}

	/// The viewer's soft shot as a player makes it: notices tapped away, a tap on the table beside
	/// the cue ball to aim, the hitter pulled and let go (again while no hit has been asked for);
	/// then frames until the turn has passed on.
	void shootOwn()
	{
		int n = turns, h = hits;
		CmdNTurnBegins t = BillSM.getTurn();
		for (int a = 0; a < 4 && hits == h; a++)
		{
			// Notices are tapped away.
			for (int i = 0; i < 4; i++)
			{
				rejectOffers();
				Harness.tap(640, 360);
				Harness.frames(2);
			}
			Harness.tap(BillCamera.wx2sx(BillCamera.gx2wx(t.getXgCueCenter() + 40)), BillCamera.wz2sy(BillCamera.gy2wz(t.getYgCueCenter())));
			UnityEngine.Transform knob = UnityEngine.GameObject.Find("_root/GameScreen/Hitter/slider_hit").transform;
			UnityEngine.Vector3 k = UnityEngine.Camera.main.WorldToScreenPoint(knob.GetComponent<UnityEngine.Renderer>().bounds.center);
			Harness.drag(k.x, k.y, k.x + 0.1f * 185f * Util.scaleY, k.y, 5);
		}
		pump(() => turns != n || end != null, 3000);
	}

	[Fact]
	public void AutoMatchPaysTheBidBothShotsAreReplayedOnTheOtherSideAndTheWinnerIsPaid()
	{
		ShopTests.setBalance(GameCurrency.CASH, 1500);
		matchPvp(2, true);
		Assert.Equal(6, started.getID());
		Assert.Equal(500, BillingGame.get().getBalance(GameCurrency.CASH));
		pump(() => Harness.texts().Contains("Bob"));
		Assert.Contains("Bob", Harness.texts());

		GameMain game = Harness.match();
		List<string> seen = new List<string>();
		game.ctrl.addEventListener<Interaction.EventCtrlPlace>(e => seen.Add("place " + e.x + " " + e.y));
		game.ctrl.addEventListener<Interaction.EventCtrlPocket>(e => seen.Add("pocket " + e.pocketId));
		game.ctrl.addEventListener<Interaction.EventCtrlShoot>(e => seen.Add("shoot " + e.angle + " " + e.force + " " + e.dx + " " + e.dy));

		// The game's shots reach the seat as they were made.
		for (int i = 0; i < 4 && BillSM.getIsTurnOnViewer() && end == null; i++) shootOwn();
		Assert.False(BillSM.getIsTurnOnViewer());
		List<string> sent = seat.msgs.FindAll(o => o.GetField("cmd").str == "shoot").ConvertAll(o => "shoot " + dec(o, "ang") + " " + dec(o, "force") + " " + dec(o, "dx") + " " + dec(o, "dy"));
		Assert.Equal(seen, sent);

		// The seat's ball in hand, spin, called pocket and shot play on the game's table.
		seen.Clear();
		seat.msg("cmd", "place", "posx", enc(200), "posy", enc(250));
		seat.msg("cmd", "spin", "dx", enc(0.25f), "dy", enc(-0.5f));
		seat.msg("cmd", "pocket", "pid", "2");
		seat.msg("cmd", "shoot", "ang", enc(0f), "force", enc(100f), "id", "0", "dx", enc(0.25f), "dy", enc(-0.5f));
		pump(() => seen.Count == 3);
		Assert.Equal(new[] { "place 200 250", "pocket 2", "shoot 0 100 0.25 -0.5" }, seen);

		// The seat's side loses: the game shows the win and pays the award.
		int award;
		GameCurrency cur;
		started.getAwardCurrency(out award, out cur);
		seat.msg("cmd", "loose", "reason", "time_out");
		pump(() => end != null, 3000);
		Assert.Equal(CmdGameModeEndNot.STATUS.COMPLETED, end.getStatus());
		Assert.Equal(500 + award + end.getCashBonus(), BillingGame.get().getBalance(GameCurrency.CASH));
	}

	[Fact]
	public void PlayerWhoLetsTheTurnTimerRunOutLosesAndAnOpponentWhoLeavesIsReplacedByTheAi()
	{
		ShopTests.setBalance(GameCurrency.CASH, 3000);
		matchPvp(2, true);
		pump(() => end != null, 5000);
		Assert.Equal(CmdGameModeEndNot.STATUS.FAILED, end.getStatus());
		Assert.Equal(GuiView.GameLocalize.GetText("timeOut"), end.getStatusText());
		pump(() => seat.last("loose") != null);
		Assert.Equal("time_out", seat.last("loose").GetField("reason").str);

		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		matchPvp(2, false);
		GameMain game = Harness.match();
		int shots = 0;
		game.ctrl.addEventListener<Interaction.EventCtrlShoot>(e => shots++);
		seat.send("LEAVE");
		pump(() => shots > 0 || end != null, 3000);
		Assert.Equal(1, shots);
		Assert.Null(end);
	}

	/// Taps the centre of a button of the invitation panel.
	static void tapInvite(string _button)
	{
		UnityEngine.Rect r = Window.stage.FindWnd("InvitePanel").FindGui(_button).guiTexture.GetScreenRect();
		Harness.tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// Answers the game's "info" once the room is made.
	void answerInfo()
	{
		pump(() => seat.last("info") != null);
		seat.msg("cmd", "info", "cueId", "0", "flagId", "", "rand0", "-1000000");
		pump(() => started != null);
	}

	[Fact]
	public void InvitationAcceptedStartsModeSevenOnBothSidesADismissedOneStartsNothing()
	{
		// The game invites from the lobby; the seat accepts.
		seat.newRoom();
		typeof(GuiView.LobbyScreen).GetMethod("startMode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(GuiView.LobbyScreen.get(), new object[] { 1, 7 });
		string inv = null;
		pump(() => (inv = relayLines.Find(l => l.StartsWith("_onMultInvitationReceived local1 %@# "))) != null);
		seat.send("ACCEPT " + inv.Substring(inv.LastIndexOf(' ') + 1));
		answerInfo();
		Assert.Equal(7, started.getID());
		Assert.Contains("_onMultRoomConnected -2 %@# 0", relayLines);

		// The seat invites; the game turns it down and nothing starts.
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		seat.newRoom();
		started = null;
		relayLines.Clear();
		seat.send("INVITE local1");
		pump(() => Window.stage.FindWnd("InvitePanel").hasParent);
		Assert.Contains("Bob" + GuiView.PvpLocalize.GetText("friendInvite2"), Harness.texts());
		tapInvite("declineBut");
		pump(() => relayLines.Contains("_onMultRoomDisconnected "));
		pump(() => false, 30);
		Assert.Null(started);
		Assert.False(Window.stage.FindWnd("InvitePanel").hasParent);

		// Invited again, the game plays.
		seat.send("INVITE local1");
		pump(() => Window.stage.FindWnd("InvitePanel").hasParent);
		tapInvite("playBut");
		answerInfo();
		Assert.Equal(7, started.getID());
	}

	[Fact]
	public void SmilesSentInAMatchAppearOnTheOtherSide()
	{
		ShopTests.setBalance(GameCurrency.CASH, 1500);
		matchPvp(2, true);

		// The seat's smile shows in the opponent's bubble.
		seat.send("MSG 1 {\"cmd\":\"smile\",\"smileId\":\"5\",\"snd\":-1,\"rlb\":false,\"rec\":0}");
		IWndTransform opp = GuiView.WndTopBarGame.get().FindWnd("OppBubble");
		pump(() => opp.hasParent);
		Assert.Same(BehaviourScript.get().smilesText[5], opp.FindGui("smile").guiTexture.texture);

		// The game's picker opens from its tab (shown while it is closed), and the second smile
		// picked reaches the seat.
		IWndTransform panel = Bill.Ui.WndGame.get().FindWnd("SmileContainer");
		UnityEngine.Rect tab = panel.FindGui("info_back").FindGui("tut_c_c").guiTexture.GetScreenRect();
		for (int i = 0; i < 4 && seat.last("smile") == null; i++)
		{
			rejectOffers();
			if (panel.FindGui("but").guiTexture.enabled) Harness.tap(tab.xMax - 5, tab.y + tab.height / 2);
			pump(() => false, 30);
			UnityEngine.Rect icon = panel.FindGui("s2").guiTexture.GetScreenRect();
			Harness.tap(icon.x + icon.width / 2, icon.y + icon.height / 2);
			pump(() => seat.last("smile") != null, 20);
		}
		Assert.Equal("1", seat.last("smile").GetField("smileId").str);
	}

	[Fact]
	public void OneOnOneTakesTurnsOnTheSameQuestsExtraTriesAreBoughtWithGoldAndTheResultReachesBoth()
	{
		List<int> rounds = new List<int>();
		listen<Bill.CmdRoundChanged>(c => rounds.Add(c.getRoundId()));
		seat.newRoom();
		seat.send("AUTO 2 5");
		typeof(GuiView.LobbyScreen).GetMethod("startMode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(GuiView.LobbyScreen.get(), new object[] { 2, 9 });
		answerInfo();
		Assert.Equal(9, started.getID());
		Assert.Equal(new[] { 1 }, rounds);
		Assert.True(BillSM.getIsTurnOnViewer());

		// The game's shot goes to the seat, and the turn passes to the seat on the same quest.
		shootOwn();
		Assert.NotNull(seat.last("shoot"));
		Assert.Equal(new[] { 1 }, rounds);
		Assert.False(BillSM.getIsTurnOnViewer());

		// The seat's shot plays on the game's table, and the turn comes back.
		GameMain game = Harness.match();
		int shots = 0, n = turns;
		game.ctrl.addEventListener<Interaction.EventCtrlShoot>(e => shots++);
		seat.msg("cmd", "shoot", "ang", enc(90f), "force", enc(100f), "id", "0", "dx", enc(0f), "dy", enc(0f));
		pump(() => turns != n || end != null, 3000);
		Assert.Equal(1, shots);
		Assert.True(BillSM.getIsTurnOnViewer());

		// The game lets its time run out: it loses, the seat is told, and an extra try is bought for gold.
		pump(() => end != null, 5000);
		Assert.Equal(CmdGameModeEndNot.STATUS.FAILED, end.getStatus());
		// The balance is set after the loss, whose achievements may step the rank up for gold.
		ShopTests.setBalance(GameCurrency.GOLD, 100);
		pump(() => seat.last("loose") != null);
		Assert.NotNull(seat.last("loose"));
		IWndTransform menu = Bill.Ui.WndGame.get().FindWnd("LooseMenu1P1");
		Assert.True(menu.hasParent);
		started = null;
		UnityEngine.Rect buy = menu.FindGui("butBuy").guiTexture.GetScreenRect();
		for (int i = 0; i < 4 && seat.last("start1p1") == null; i++)
		{
			rejectOffers();
			Harness.tap(buy.x + buy.width / 2, buy.y + buy.height / 2);
			pump(() => seat.last("start1p1") != null, 20);
		}
		pump(() => seat.last("start1p1") != null);
		Assert.Equal(100 - CmdBuy1P1ExtraQ.PRICE.getValue(), BillingGame.get().getBalance(GameCurrency.GOLD));
		Assert.Equal(9, started.getID());
		Assert.Equal(new[] { 1, 2 }, rounds);
	}
}
