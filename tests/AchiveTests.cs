using System;
using System.Collections.Generic;
using System.Linq;
using Achive;
using Bill.Game;
using Bill.Ui;
using Framework;
using GuiView;
using Xunit;

/// <summary>
/// Achievements of the current location in the booted game. Other tests may have moved
/// the player on, so each test works on the location achievement the game holds now.
/// </summary>
public class AchiveTests : IDisposable
{
	public AchiveTests()
	{
		Harness.boot();
	}

	/// A completion may have left the rank menu or a lobby pop-up open.
	public void Dispose()
	{
		ShopTests.closePopups();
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
		// The one furthest from its goal: playing a match may advance more than one.
		FW.dispatchCmd(CmdCurrentAchivements.init());
		List<AchiveBase> all = CmdCurrentAchivements.getAllAchivements().FindAll(_a => _a.getId() < 1000);
		all.Sort((x, y) => (y.getDesc().prgMax - y.getProgress()).CompareTo(x.getDesc().prgMax - x.getProgress()));
		AchiveBase a = all[0];
		AchiveDesc desc = a.getDesc();
		GameMode mode = modeFor(a);
		int id = a.getId(), p = a.getProgress();
		List<int[]> completed = new List<int[]>();
		EvListener<CmdAchivementComplete> l = _c => { if (_c.getTitleId() == desc.titleId) completed.Add(new[] { _c.getTitleId(), _c.getPrgMax() }); };
		FW.addCmdListener(l);

		// Below the goal a match saves the progress; the next one reaches it.
		play(mode, id, 1);
		Assert.True(a.getProgress() > p && a.getProgress() < desc.prgMax);
		Assert.Equal(a.getProgress(), Store.get().getInt(key("ap", "PLAYER_PREFS_ACHIES") + id, -1));
		Assert.Empty(completed);

		// The slots of the achievements still to come hold what an earlier location left there;
		// the one assigned when this one completes starts from 0 after a restart too.
		int count = Bill.Game.Game.get().getHighLocation().getAchiesCount();
		for (int i = all.Max(_a => _a.getId()) + 1; i < count; i++)
			Store.get().setInt(key("ap", "PLAYER_PREFS_ACHIES") + i, 2);
		List<int> assigned = new List<int>();
		EvListener<CmdAchiAssigned> la = _c => assigned.Add(_c.getAchiID());
		FW.addCmdListener(la);
		CmdRank rank = CmdSingleton<CmdRank>.get();
		string expectRank = rank.getLevelSec() + 1 >= rank.getLevelSecMax() ? (rank.getLevel() + 1) + ".0" : rank.getLevel() + "." + (rank.getLevelSec() + 1);
		play(mode, id, desc.prgMax - a.getProgress());
		FW.removeCmdListener(l);
		FW.removeCmdListener(la);
		Assert.NotEmpty(assigned);
		Assert.All(assigned, _i => Assert.Equal(0, Store.get().getInt(key("ap", "PLAYER_PREFS_ACHIES") + _i, -1)));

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
		// A row whose achievement is gone fades out first; new ones fade in after it.
		Harness.frames(60);
		IWndTransform panel = WndGame.get().FindWnd("AchiveMenu");
		Assert.True(panel.hasParent);
		List<string> rows = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			IGuiText title = panel.FindWnd("AchiveLine", i).FindGui("achive_title").guiText;
			if (title.material.color.a > 0) rows.Add(title.text);
		}
		expect.Sort();
		rows.Sort();
		Assert.Equal(expect, rows);
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
	}

	[Fact]
	public void ProgressPastTheGoalInOneMatchCompletesOnce()
	{
		// Other achievements may complete in the same match; only this one is counted.
		AchiveBase a = current();
		GameMode mode = modeFor(a);
		int completions = 0, saved = 0;
		EvListener<CmdAchivementComplete> lc = _c => { if (_c.getTitleId() == a.getDesc().titleId) completions++; };
		EvListener<CmdAchiSetProgr> ls = _c => { if (_c.getAchiID() == a.getId() && _c.getIsCompleted()) saved++; };
		FW.addCmdListener(lc);
		FW.addCmdListener(ls);
		start(mode);
		FW.dispatchCmd(CmdAchivementProgress.init(a.getId(), a.getDesc().prgMax - a.getProgress()));
		FW.dispatchCmd(CmdAchivementProgress.init(a.getId(), 1));
		FW.dispatchCmd(CmdGameModeEndNot.init(mode, CmdGameModeEndNot.STATUS.COMPLETED, ""));
		FW.removeCmdListener(lc);
		FW.removeCmdListener(ls);

		Assert.Equal(1, completions);
		Assert.Equal(1, saved);
	}
}
