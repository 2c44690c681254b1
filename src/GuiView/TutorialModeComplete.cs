/*
 * Watches game state changes and queues a mode-complete popup for each mode whose progress is 0
 * and complexity above 0. Modes are keyed by location index times 10 plus mode id, so location
 * index 2 with mode 3 gives 23. The first notification only records keys, so modes already in that
 * state are never shown.
 */
using Framework;
using System.Collections.Generic;
using Bill.Game;

namespace GuiView
{
	public class TutorialModeComplete
	{
		private LobbyMenusShow menusShow;
		private Dictionary<int, bool> alreadyComplete = new Dictionary<int, bool>();
		private bool firstInfo = true;

		public TutorialModeComplete(LobbyMenusShow _menusShow)
		{
			menusShow = _menusShow;

			FW.addCmdListener<CmdNGameStateChanged>(onCmdNGameStateChanged);
		}

		private void onCmdNGameStateChanged(CmdNGameStateChanged _ev)
		{
			Bill.Game.Game _game = _ev.getGame();
			const int locNum = 5;
			for (int i = 0; i < locNum; i++)
			{
				GameLocation gl = _game.getLocationByIndex(i + 1);
				if (gl == null) continue;
				foreach (GameMode gm in gl.getModes())
				{
					int modeType = gm.getID();
					float progress = gm.getProgress();
					int complexity = gm.getComplexity();
					if (progress == 0f && complexity > 0)
					{
						if (!firstInfo && !alreadyComplete.ContainsKey(i * 10 + modeType))
						{
							// Complexity plus 1 is always at least 2, so the popup shows the
							// completion text and a multiplier badge.
							ModeUnlockedDesc mupd = new ModeUnlockedDesc(modeType, complexity + 1, null);
							menusShow.addMenu2(mupd, 0);
						}
						alreadyComplete[i * 10 + modeType] = true;
					}
				}
			}

			firstInfo = false;
		}
	}
}
