/*
 * Guides the player to newly available modes. Every achievement unlock queues the unlocked popup,
 * whose OK either brings back the start tip or points at mode 1 or 2. Rank-based pointers run only
 * while the stored flag under the config-built key is 0, and they check rank once, from the last
 * rank command or the next one.
 */
using Bill.Game;
using Framework;

namespace GuiView
{
	public class TutorialModeUnlocked
	{
		private LobbyMenusShow menusShow;
		private string key;
		private int rank;
		private int rankSec;
		private int expectedMode = -1;

		public TutorialModeUnlocked(LobbyMenusShow _menusShow)
		{
			menusShow = _menusShow;

			FW.addCmdListener<CmdModeUnlockedByAchive>(onModeUnlockedByAchive);

			key = "Mode_tip_used" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			int shown = Store.get().getInt(key);
			if (shown != 0) return;
			if (CmdSingleton<CmdRank>.get() != null)
			{
				rank = CmdSingleton<CmdRank>.get().getLevel();
				rankSec = CmdSingleton<CmdRank>.get().getLevelSec();
				checkRank();
			}
			else
			{
				FW.addCmdListener<CmdRank>(onCmdRank);
			}
		}

		void onCmdRank(CmdRank _cmd)
		{
			FW.removeCmdListener<CmdRank>(onCmdRank);

			rank = _cmd.getLevel();
			rankSec = _cmd.getLevelSec();
			checkRank();
		}

		void checkRank()
		{
			// Rank 2 with a secondary level of 1 or more, or any higher rank, points at mode 2;
			// rank 1 with a secondary level of 3 or more points at mode 1.
			if (rank > 2 || (rank == 2 && rankSec >= 1))
			{
				showModeTutorialTip(2);
			}
			else if (rank > 1 || (rank == 1 && rankSec >= 3))
			{
				showModeTutorialTip(1);
			}
		}

		private void showModeTutorialTip(int _mode)
		{
			StartTipGui.hide();
			LobbyScreen.get().trnsfrm.addEventListener<EventButPressed>(onModeSelected);
			expectedMode = _mode;
			ModeTipGui.show(_mode);
		}

		private void onModeUnlockedByAchive(CmdModeUnlockedByAchive _cmd)
		{
			StartTipGui.hide();
			LobbyMenuCallback _funcOk = null;
			// Mode ids other than 0, 1 and 2 get no OK callback.
			if(_cmd.modeId == 0)
				_funcOk = onEventButPressed1;
			else if(_cmd.modeId == 1)
				_funcOk = onEventButPressed2;
			else if(_cmd.modeId == 2)
				_funcOk = onEventButPressed3;
			ModeUnlockedDesc mupd = new ModeUnlockedDesc(_cmd.modeId, 1, _funcOk);
			menusShow.addMenu2(mupd, -1);
		}
		
		private void onEventButPressed1()
		{
			StartTipGui.show(); 
		}

		private void onEventButPressed2()
		{
			showModeTutorialTip(1);
		}

		private void onEventButPressed3()
		{
			showModeTutorialTip(2);
		}

		private void onModeSelected(EventButPressed _ev)
		{
			if (_ev.butId == expectedMode)
			{
				LobbyScreen.get().trnsfrm.removeEventListener<EventButPressed>(onModeSelected);
				ModeTipGui.hide();
				StartTipGui.show();
			}
			// Pressing button 2 sets the stored flag, so later constructions skip the rank
			// pointers.
			if (_ev.butId == 2)
			{
				Store.get().setInt(key, 1);
			}
		}
	}
}
