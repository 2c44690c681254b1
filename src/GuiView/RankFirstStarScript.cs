/*
 * Ignores the first rank update, then waits for a rank of level 1, sublevel 1. After that it shows
 * the rank tip each time the game state becomes the lobby, and hides it and stops listening on the
 * first other state.
 */
using Bill.Game;
using Bill.Ui;
using Framework;
using UnityEngine;

namespace GuiView
{
	public class RankFirstStarScript
	{
        private bool firstRankData = true;
		public RankFirstStarScript ()
		{
			FW.addCmdListener<CmdRank> (onCmdRank);
		}
		
		private void destroy2 ()
		{
			FW.removeCmdListener<CmdRank> (onCmdRank);
			FW.removeCmdListener<CmdQGameStateSet> (onCmdQGameStateSet);
			RankTipGui.hide();
		}
		
		private void onCmdRank (CmdRank _cmd)
		{
            // The first CmdRank only clears this flag and is never checked against the level.
            if (firstRankData)
            {
                firstRankData = false;
                return;
            }
			if (_cmd.getLevel () == 1 && _cmd.getLevelSec () == 1) {
					FW.removeCmdListener<CmdRank> (onCmdRank);
					FW.addCmdListener<CmdQGameStateSet> (onCmdQGameStateSet);
			}
		}
		
		private void onCmdQGameStateSet (CmdQGameStateSet _cmd)
		{
			if (_cmd.getState () == GameState.LOBBY_SCR) {
				RankTipGui.show ();
			} else {
				RankTipGui.hide();
				FW.removeCmdListener<CmdQGameStateSet> (onCmdQGameStateSet);
			}
		}
	}
}
