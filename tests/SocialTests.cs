using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bill.Game;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// The Android stand-in's jobs in the booted game: sign-in, achievements, the weekly
/// tournament and its leaderboard screen, the share rewards and rating. Each test starts on the
/// start screen signed out and signs out again at its end.
/// </summary>
public class SocialTests : IDisposable
{
	public SocialTests()
	{
		Harness.boot();
		signOut();
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.START_SCR));
		Harness.frames(2);
		closePopUps();
	}

	static readonly string[] screens = { "TopBar", "TopBarGame", "ButBackWnd", "StartScreen", "LobbyScreen2", "GameScreen", "LeadScreen" };

	/// Closes what pop-ups are open (other tests leave a currency offer or an unlock notice open;
	/// the lobby queues more), with their reject button as the player would, but those in _keep.
	static void closePopUps(params string[] _keep)
	{
		for (int i = 0; i < 10; i++)
		{
			IWndTransform popUp = Window.stage.getChilds().FirstOrDefault(w => w.hasParent && !screens.Contains(w.name) && !_keep.Contains(w.name));
			if (popUp == null) return;
			tap(popUp.FindGui("but_reject"));
			Harness.frames(1);
			popUp.hasParent = false;
		}
	}

	public void Dispose() { signOut(); }

	static void signOut()
	{
		if (!Gameplus.getAuth().isSignedIn()) return;
		Gameplus.getAuth().signOut();
		Harness.frames(2);
	}

	static void tap(IGuiTransform _gui)
	{
		Rect r = _gui.guiTexture.GetScreenRect();
		Harness.tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// Taps a column of the start screen's bottom bar: 0 profile, 1 achievements, 2 leaders, 3 play.
	static void tapDownBar(int _column)
	{
		Rect r = GuiView.StartScreen.get().trnsfrm.FindWnd("DownBar").FindGui("downImg").guiTexture.GetScreenRect();
		Harness.tap((_column + 0.5f) * Screen.width / 4, r.yMax - 88 * GuiView.WndSizes.getDownBarRatio());
	}

	/// What the Java side printed while _action ran.
	static string printed(Action _action)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { _action(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	/// Signs in the way a signed-out player is asked to: the achievements or leaders column opens the
	/// sign-in menu with its reason.
	static void signInFromMenu(int _column, string _desc)
	{
		tapDownBar(_column);
		IWndTransform menu = Window.stage.FindWnd("MenuSignIn");
		Assert.True(menu.hasParent);
		Assert.Contains(GuiView.SaleLocalize.GetText(_desc), shownTexts());
		tap(menu.FindGui("but_accept"));
		Harness.frames(3);
		Assert.True(Gameplus.getAuth().isSignedIn());
	}

	/// The texts on screen, read without asking placeholders for components (which would make them).
	static string shownTexts()
	{
		List<string> res = new List<string>();
		foreach (GameObject root in PlayerLoop.rootObjects) texts(root.transform, res);
		return string.Join("|", res);
	}
	static void texts(Transform _t, List<string> _res)
	{
		if (!_t.gameObject.activeInHierarchy) return;
		TextMesh[] tm = _t.gameObject.GetComponents<TextMesh>();
		if (tm.Length > 0 && !string.IsNullOrEmpty(tm[0].text)) _res.Add(tm[0].text);
		foreach (Transform c in _t) texts(c, _res);
	}

	static long balance(GameCurrency _c) { return BillingGame.get().getBalance(_c); }

	/// A mode won by paying gold to skip it, as the skip menu's accept button asks.
	static void playPaidMode()
	{
		BillingGame.get().creditBalance(CmdBuyGameModeSkipQ.PRICE.getValue(), GameCurrency.GOLD);
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
		FW.dispatchCmd(CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(1).getMode(1), true, 0));
		Harness.frames(2);
		CmdGameModeEndNot end = null;
		EvListener<CmdGameModeEndNot> onEnd = c => end = c;
		FW.addCmdListener(onEnd);
		FW.dispatchCmd(CmdBuyGameModeSkipQ.init());
		Harness.frames(2);
		FW.removeCmdListener(onEnd);
		Assert.Equal(CmdGameModeEndNot.STATUS.COMPLETED, end.getStatus());
	}

	[Fact]
	public void SigningInFromTheStartScreenGivesThePlayersNameAndPhoto()
	{
		IWndTransform user = GuiView.StartScreen.get().trnsfrm.FindWnd("UserWnd");
		tap(user.FindGui("photoBack"));
		IWndTransform select = Window.stage.FindWnd("SocialSelect");
		Assert.True(select.hasParent);

		tap(select.FindGui("GP_ico"));
		Harness.frames(3);

		Assert.False(select.hasParent);
		Assert.True(Gameplus.getAuth().isSignedIn());
		Assert.Equal("Player", Gameplus.getAuth().getViewer().getDisplayName());
		Assert.Equal("local1", Game.SocialScript.get().getQID());
		Assert.True(user.FindGui("photoCont").guiTexture.enabled);
	}

	/// achievements.txt: index, steps, state.
	static int steps(int _index)
	{
		string path = Path.Combine(Harness.dataDir, "achievements.txt");
		if (!File.Exists(path)) return 0;
		string line = File.ReadAllLines(path).FirstOrDefault(l => l.StartsWith(_index + "\t"));
		return line == null ? 0 : int.Parse(line.Split('\t')[1]);
	}

	[Fact]
	public void AchievementsShowTheGlobalAchievementTheGameIncremented()
	{
		signInFromMenu(1, "SignIn4AchiveDesc");
		// Global achievement 4 counts the cues bought.
		int before = steps(4);
		GameProperty cue = GameProps.getByID(GamePropertyType.CUES, 4);
		BillingGame.get().creditBalance(cue.getPrice().getValue(), cue.getPrice().getCurrency());
		FW.dispatchCmd(CmdPropertyBuyQ.init(cue));
		tap(Window.stage.FindWnd("BuyCueMenu").FindGui("but_accept"));
		Assert.True(cue.getIsOwned());

		string shown = printed(() => tapDownBar(1));

		Assert.Contains("Achievements:", shown);
		Assert.Contains("  4: " + (before + 1) + " steps, revealed", shown);
	}

	[Fact]
	public void APaidModeSubmitsTheTournamentScoreAndTheLeadersScreenShowsBothWeeks()
	{
		signInFromMenu(2, "SignIn4LeadDesc");
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		int tour = (int)Bill.Game.Tour.TourInstance.get().getTopIndexByStamp(now);
		// Boards alternate by week; a score carries its week in bits 48..62. This week 3 players
		// are far ahead of the viewer and 27 behind; last week the viewer was second. A score
		// from 128 weeks ago stays on this week's board below them all.
		Func<int, long, long> score = (week, cash) => ((long)week << 48) | cash;
		List<string> thisWeek = new List<string>(), lastWeek = new List<string>();
		for (int i = 0; i < 30; i++)
		{
			thisWeek.Add("w" + i + "\tWeek" + i + "\t" + score(tour, i < 3 ? 100000 - i : 1) + "\t" + i + "\t");
			lastWeek.Add("l" + i + "\tLast" + i + "\t" + score(tour - 1, 2000 - 30 * i) + "\t" + i + "\t");
		}
		lastWeek.Add("local1\tPlayer\t" + score(tour - 1, 1985) + "\t99\t");
		thisWeek.Add("old\tOld\t" + score(tour - 128, 200000) + "\t0\t");
		string board = Path.Combine(Harness.dataDir, "leaderboard" + (tour % 2) + ".txt");
		File.WriteAllLines(board, thisWeek);
		File.WriteAllLines(Path.Combine(Harness.dataDir, "leaderboard" + ((tour + 1) % 2) + ".txt"), lastWeek);
		BillingGame.get().debitBalance(balance(GameCurrency.CASH), GameCurrency.CASH);

		// The week is known once a multiplayer room is made, as the device reports it.
		GameObject gameplus = GameObject.Find("Gameplus");
		gameplus.SendMessage("_onMultRoomCreated", "1 %@# 2 %@# " + now);
		gameplus.SendMessage("_onMultRoomDisconnected", "");
		playPaidMode();

		long cash = balance(GameCurrency.CASH);
		Assert.True(cash > 1);
		string mine = File.ReadAllLines(board).Single(l => l.StartsWith("local1\t"));
		Assert.Equal(score(tour, cash), long.Parse(mine.Split('\t')[2]));

		FW.dispatchCmd(CmdQGameStateSet.init(GameState.START_SCR));
		Harness.frames(2);
		tapDownBar(2);
		Harness.frames(3);
		IWndTransform lead = Window.stage.FindWnd("LeadScreen");
		Assert.True(lead.hasParent);
		string shown = shownTexts();
		Assert.Contains("Week0|1|100000|Week1|2|99999", shown);
		Assert.DoesNotContain("Old|", shown);
		Assert.Contains("Week2|3|99998|Player|4|" + cash + "|Week3|5|1", shown);

		tap(lead.FindGui("but2_passive"));
		Harness.frames(2);
		shown = shownTexts();
		Assert.Contains("Last0|1|2000|Player|2|1985|Last1|3|1970", shown);
	}

	[Fact]
	public void JoinUsSharesOnFacebookAndRewardsOnce()
	{
		IGuiTransform button = GuiView.StartScreen.get().trnsfrm.FindWnd("SocialWnd").FindGui("info_back").FindGui("tut_c_c");
		long gold = balance(GameCurrency.GOLD);

		string first = printed(() => { tap(button); Harness.frames(4); });
		Assert.Contains("Facebook share:", first);
		Assert.DoesNotContain("OK share:", first);
		Assert.Equal(gold + 15, balance(GameCurrency.GOLD));

		Assert.Contains("Facebook share:", printed(() => { tap(button); Harness.frames(4); }));
		Assert.Equal(gold + 15, balance(GameCurrency.GOLD));
	}

	[Fact]
	public void TheWinBarsShareButtonPostsAndRewardsOnce()
	{
		playPaidMode();
		// The achievements panel of the match start closes on a tap.
		Harness.tap(Screen.width / 2, Screen.height / 2);
		IWndTransform bar = Bill.Ui.WndGame.get().FindWnd("WinDownBar");
		Assert.True(bar.hasParent);
		Rect r = bar.FindGui("downbar_cell").guiTexture.GetScreenRect();
		Action share = () => Harness.tap(Screen.width / 6f, r.yMax - 88 * GuiView.WndSizes.getDownBarRatio());
		long cash = balance(GameCurrency.CASH);
		Assert.Contains("OK share:", printed(share));
		Assert.Equal(cash + 100, balance(GameCurrency.CASH));

		Assert.Contains("OK share:", printed(share));
		Assert.Equal(cash + 100, balance(GameCurrency.CASH));
	}

	[Fact]
	public void TheRateMenuAfterTheFifthCompletedGameRatesTheGame()
	{
		string suffix = Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
		// The menu is offered after the 5th, 15th and 35th completed game.
		int won = Store.get().getInt("Rate_win_count" + suffix);
		for (int target = new[] { 5, 15, 35 }.First(t => t > won); won < target; won++)
			playPaidMode();
		// Each visit to the lobby shows the next queued notice; other tests' notices may come first.
		IWndTransform menu = Window.stage.FindWnd("RateMenu");
		for (int i = 0; i < 5 && !menu.hasParent; i++)
		{
			FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
			Harness.frames(2);
			closePopUps("RateMenu");
		}
		Assert.True(menu.hasParent);

		string shown = printed(() => tap(menu.FindGui("but_accept")));

		Assert.Contains("Rate app: ", shown);
		Assert.False(menu.hasParent);
		Assert.Equal(1, Store.get().getInt("Rate_occur" + suffix));
	}
}
