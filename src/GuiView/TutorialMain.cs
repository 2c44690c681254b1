/*
 * Starts the lobby tutorial helpers and picks them by the player's rank, taken from the last rank
 * command if there is one and 0 otherwise. Helpers meant for new players are kept in fields so
 * that later rank commands can tear them down.
 */
using Framework;
using UnityEngine;
using Bill.Game;

namespace GuiView
{
	public class TutorialMain
	{
		private int rank;
		private int rankSec;
		private NextQuestTip nextQuestTip;
		private StartQuestTutorial gameTutorial;
		private TutorialModeUnlocked modeUnlocked;
		private TutorialModeComplete modeComplete;
		private SpinTutorial spinTutorial;

		public TutorialMain(LobbyMenusShow _menusShow)
		{
			if (CmdSingleton<CmdRank>.get() != null)
			{
				rank = CmdSingleton<CmdRank>.get().getLevel();
				rankSec = CmdSingleton<CmdRank>.get().getLevelSec();
			}
			FW.addCmdListener<CmdRank>(onCmdRank);
			modeUnlocked = new TutorialModeUnlocked(_menusShow);
			modeComplete = new TutorialModeComplete(_menusShow);
			new BarCompleteScript(_menusShow);
			if (rank < 1)
			{
				gameTutorial = new StartQuestTutorial();
			}
			if (rank < 1)
			{
				nextQuestTip = new NextQuestTip();
			}
			if (rank < 2)
			{
				StartTipGui.show();
			}
			// This holds below rank 1, or at rank 1 with no secondary level yet.
			if (rank < 1 || (rank == 1 && rankSec < 1))
			{
				new RankFirstStarScript();
			}
			new ShopTipScript();
			new BankTipScript();
			spinTutorial = new SpinTutorial();
			new PocketTutorial();
            new PlaceTutorial();
            new Tutorial8ka();
		}

		/// <summary>
		/// Once rank is 1 or more, each update removes the rank-0 helpers, and from rank 2 it hides
		/// the start tip. Nulling the fields keeps destroy from running twice.
		/// </summary>
		void onCmdRank(CmdRank _cmd)
		{
			rank = _cmd.getLevel();
			rankSec = _cmd.getLevelSec();
			if (rank >= 1 && nextQuestTip != null)
			{
				nextQuestTip.destroy();
				nextQuestTip = null;
			}
			if (rank >= 2)
			{
				StartTipGui.hide();
			}
			if (gameTutorial != null && rank >= 1)
			{
				gameTutorial.destroy();
				gameTutorial = null;
			}
		}

		public void destroy2()
		{
			modeUnlocked = null;
			modeComplete = null;
			spinTutorial = null;
		}

	}

}
