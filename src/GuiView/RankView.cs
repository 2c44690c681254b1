using UnityEngine;
using Framework;
using Bill.Game;

namespace GuiView
{
	public class RankView
	{
		/// <summary>
		/// -1 marks that no CmdRank has been received yet. The first command only initialises the
		/// state.
		/// </summary>
		private int rankLvl = -1;
		private int rankLvlSec = -1;
		private int rankSecMax = -1;

		private TopBarRank topBarRank;
		private UnlockedScript unlocked;
		private LobbyMenusShow menusShow;

		private bool waitMenu;

		public RankView( LobbyMenusShow _menusShow )
		{
			menusShow = _menusShow;
			topBarRank = TopBarView.get().FindWnd("RankWnd").window as TopBarRank;
			unlocked = new UnlockedScript(_menusShow);
			FW.addCmdListener<CmdRank>(onCmdRank);
		}

		void onCmdRank( CmdRank _cmd )
		{
			if(rankLvl == -1)
			{
				// first time
				rankLvl = _cmd.getLevel();
				rankLvlSec = _cmd.getLevelSec();
				rankSecMax = _cmd.getLevelSecMax();
				topBarRank.setRankLvl2(rankLvl, rankLvlSec, rankSecMax, true);
				return;
			}

			if(rankLvl == _cmd.getLevel())
			{
				// rankLvlSec was changed - scale of rank wnd in action menu was shown
				rankLvlSec = _cmd.getLevelSec();
				// While a rank-up menu is pending, sub-level changes update the state but are not
				// animated. The menu callback redraws everything.
				if(!waitMenu) topBarRank.changeSubLvl2(rankLvlSec);
			}
			else
			{
				// rankLvl was changed - action menu showing. A pending menu's callback redraws the
				// stars, so the last cell is filled only while none waits.
				if(!waitMenu) topBarRank.changeSubLvl2(rankSecMax);
				rankLvl = _cmd.getLevel();
				rankLvlSec = _cmd.getLevelSec();
				rankSecMax = _cmd.getLevelSecMax();

				var desc = showMenu( rankLvl );
				// Only one rank-up menu is queued at a time. Later rank-ups reuse it and get the
				// latest state when it closes.
				if(!waitMenu)
				{
					menusShow.addMenu2(desc);
					waitMenu = true;
				}

				unlocked.showMenus();
			}
		}

		private RankMenuDesc showMenu(int _lvl)
		{
			var desc = new RankMenuDesc(_lvl, onEventButPressed);
			return desc;
		}

		private void onEventButPressed()
		{
			waitMenu = false;
			topBarRank.setRankLvl2(rankLvl, rankLvlSec, rankSecMax, false);
		}
	}
}
