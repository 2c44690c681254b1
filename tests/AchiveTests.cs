using System;
using System.Collections.Generic;
using Achive;
using Bill.Game;
using Bill.Ui;
using Framework;
using GuiView;
using Xunit;

/// <summary>
/// Achievements of the current location (issue 5) in the booted game. Other tests may have moved
/// the player on, so each test works on the location achievement the game holds now.
/// </summary>
public class AchiveTests
{
	public AchiveTests()
	{
		Harness.boot();
	}

	/// The location achievement (not a global one) the game has assigned first.
	static AchiveBase current()
	{
		FW.dispatchCmd(CmdCurrentAchivements.init());
		return CmdCurrentAchivements.getAllAchivements().Find(a => a.getId() < 1000);
	}

	static GameMode modeFor(AchiveBase _a)
	{
		return Bill.Game.Game.get().getHighLocation().getMode(_a.getDesc().modeId >= 0 ? _a.getDesc().modeId : 0);
	}

	static string key(string _prefix, string _config)
	{
		return _prefix + Config.getValue<string>(_config);
	}

	/// Starts a match of the mode as the lobby does.
	internal static void start(GameMode _mode)
	{
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
		FW.dispatchCmd(CmdGameModeStartReq.init(_mode));
	}

	/// One match of the mode: started, the achievement advanced by _d, won.
	static void play(GameMode _mode, int _id, int _d)
	{
		start(_mode);
		FW.dispatchCmd(CmdAchivementProgress.init(_id, _d));
		FW.dispatchCmd(CmdGameModeEndNot.init(_mode, CmdGameModeEndNot.STATUS.COMPLETED, ""));
	}

	[Fact]
	public void AchievementAdvancesWithEachMatchAndCompletesWithBannerAndRankStep()
	{
		AchiveBase a = current();
		AchiveDesc desc = a.getDesc();
		GameMode mode = modeFor(a);
		int id = a.getId(), p = a.getProgress();
		List<int[]> completed = new List<int[]>();
		EvListener<CmdAchivementComplete> l = _c => completed.Add(new[] { _c.getTitleId(), _c.getPrgMax() });
		FW.addCmdListener(l);

		// Below the goal each match saves the progress; the last step reaches it.
		play(mode, id, 1);
		Assert.Equal(p + 1, Store.get().getInt(key("ap", "PLAYER_PREFS_ACHIES") + id, -1));
		play(mode, id, desc.prgMax - p - 2);
		Assert.Equal(desc.prgMax - 1, Store.get().getInt(key("ap", "PLAYER_PREFS_ACHIES") + id, -1));
		Assert.Empty(completed);

		CmdRank rank = CmdSingleton<CmdRank>.get();
		string expectRank = rank.getLevelSec() + 1 >= rank.getLevelSecMax() ? (rank.getLevel() + 1) + ".0" : rank.getLevel() + "." + (rank.getLevelSec() + 1);
		play(mode, id, 1);
		FW.removeCmdListener(l);

		Assert.Equal(new[] { desc.titleId, desc.prgMax }, Assert.Single(completed));
		string banner = WndGame.get().FindWnd("AchiveCompleteMenu").FindGui("achive_title").guiText.text;
		Assert.Equal(AchiveTitleText.getAchiveTitleById(desc.titleId.ToString(), desc.prgMax, 0, desc.rulesParam1), banner);
		Assert.DoesNotContain("%", banner);
		Assert.Equal(expectRank, rank.serialize());
		Assert.Equal(expectRank, Store.get().getString(key("rn", "PLAYER_PREFS_RANK"), null));
		current();
		Assert.DoesNotContain(a, CmdCurrentAchivements.getAllAchivements());
	}

	[Fact]
	public void PanelListsTheCurrentAchievementsWhenAMatchStarts()
	{
		// Location 1 is the first one past the tutorial, where the panel shows. The texts are
		// taken as the list stands when it is sent.
		List<AchiveBase> shown = null;
		List<string> expect = new List<string>();
		EvListener<CmdDisplayAchivements> l = _c =>
		{
			shown = new List<AchiveBase>(_c.getCurrentAchives());
			foreach (AchiveBase a in shown.GetRange(0, Math.Min(3, shown.Count)))
				expect.Add(AchiveTitleText.getAchiveTitleById(a.getDesc().titleId.ToString(), a.getDesc().prgMax, a.getDesc().prgMax - a.getProgress(), a.getDesc().rulesParam1));
		};
		FW.addCmdListener(l);
		start(Bill.Game.Game.get().getLocationByIndex(1).getMode(0));
		FW.removeCmdListener(l);

		Assert.Contains(current(), shown);
		// A row whose achievement is gone fades out first; new ones fill the rows after it.
		Harness.frames(60);
		IWndTransform panel = WndGame.get().FindWnd("AchiveMenu");
		Assert.True(panel.hasParent);
		List<string> rows = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			IWndTransform line = panel.FindWnd("AchiveLine", i);
			if (line.hasParent) rows.Add(line.FindGui("achive_title").guiText.text);
		}
		expect.Sort();
		rows.Sort();
		Assert.Equal(expect, rows);
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
	}

	[Fact]
	public void ProgressPastTheGoalInOneMatchCompletesOnceWithOneRankStep()
	{
		AchiveBase a = current();
		GameMode mode = modeFor(a);
		int completions = 0, ranks = 0;
		EvListener<CmdAchivementComplete> lc = _c => completions++;
		EvListener<CmdRank> lr = _c => ranks++;
		FW.addCmdListener(lc);
		FW.addCmdListener(lr);
		start(mode);
		FW.dispatchCmd(CmdAchivementProgress.init(a.getId(), a.getDesc().prgMax - a.getProgress()));
		FW.dispatchCmd(CmdAchivementProgress.init(a.getId(), 1));
		FW.dispatchCmd(CmdGameModeEndNot.init(mode, CmdGameModeEndNot.STATUS.COMPLETED, ""));
		FW.removeCmdListener(lc);
		FW.removeCmdListener(lr);

		Assert.Equal(1, completions);
		Assert.Equal(1, ranks);
	}
}
