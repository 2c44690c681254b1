/*
 * Builds the leaderboard for the current tour with the viewer placed at the row their live cash
 * would earn on the first page of scores. setTourTop must run before any row is read, because it
 * stores the page, the viewer's ranked slot and a placeholder score built from the viewer with
 * zero and empty values. Each cash broadcast updates the cash and recomputes the live slot, and
 * getUsrScore shifts page rows around that slot.
 */
using Framework;
using com.renvoto.gameplus;
using Bill.Game;
using Bill.Game.Tour;
using Bill.Game.Tour.impl;

namespace Game
{
	public class LeadInfoCurr : ILeadInfo
	{
		private ITourTop tourTop;
		private ITourScoresPage scoresPage;
		private long vwrCash;
		private ITourScore vwrScore;
		private long vwrPosInTop0based;
		private long vwrPosReal0based;

		public LeadInfoCurr()
		{
			FW.addCmdListener<CmdCurrencyCash>(onCash);
			if (CmdSingleton<CmdCurrencyCash>.get() != null)
			{
				onCash(CmdSingleton<CmdCurrencyCash>.get());
			}
		}

		private void onCash(CmdCurrencyCash _cmd)
		{
			vwrCash = _cmd.getValue();
			calcVwrRealPos();
		}

		public void setTourTop(ITourTop _tourTop)
		{
			tourTop = _tourTop;
			scoresPage = _tourTop.getFirstPage();
			vwrScore = new MyTourScore(new _GpLeadUsrScore(Gameplus.getAuth().getViewer(), 0, 0, "", 0));

			if (_tourTop.getViewerScoreIfAny() != null)
			{
				vwrPosInTop0based = _tourTop.getViewerScoreIfAny().getRank() - 1;
			}
			else
			{
				vwrPosInTop0based = _tourTop.getTopScoresCount();
			}

			vwrPosReal0based = vwrPosInTop0based;
			calcVwrRealPos();
		}

		/// <summary>
		/// Stops at the first other player whose score is below the viewer's cash, and the index
		/// counts the viewer's own row too. With scores 900, viewer, 500 and cash 600 the result is
		/// 2. If no score is lower, the slot becomes the page count.
		/// </summary>
		private void calcVwrRealPos()
		{
			if (scoresPage == null) return;
			for (int i = 0; i < scoresPage.getPageNumScores(); i++)
			{
				if (scoresPage.getPageScore(i).getOwner().getIsViewer())
				{
					continue;
				}
				if (vwrCash > scoresPage.getPageScore(i).getScore())
				{
					vwrPosReal0based = i;
					return;
				}
				if (vwrPosReal0based < scoresPage.getPageNumScores())
				{
					vwrPosReal0based = scoresPage.getPageNumScores();
				}
			}
		}

		/// <summary>
		/// When the live slot is below the ranked one, the 0-based value is returned unchanged:
		/// ranked 1 and live 3 give 3.
		/// </summary>
		public long getVwrPosIndex1Based()
		{
			if (vwrPosReal0based > vwrPosInTop0based)
			{
				return vwrPosReal0based - 1 + 1;
			}
			return vwrPosReal0based + 1;
		}

		/// <summary>
		/// Skips the viewer's ranked row and inserts the placeholder at the live slot. With ranked
		/// 1 and live 3, rows 0, 1, 2 and 3 map to page row 0, page row 2, the placeholder and page
		/// row 3.
		/// </summary>
		public ITourScore getUsrScore(int _index0based)
		{
			long num = _index0based;

			if (vwrPosReal0based > vwrPosInTop0based)
			{
				if (num < vwrPosReal0based && num >= vwrPosInTop0based)
				{
					num++;
					if (num == vwrPosReal0based)
					{
						return vwrScore;
					}
				}
			}
			else if (vwrPosReal0based < vwrPosInTop0based)
			{
				if (num <= vwrPosInTop0based && num > vwrPosReal0based)
				{
					num--;
				}
				else if (num == vwrPosReal0based)
				{
					return vwrScore;
				}
			}
			else
			{
				if (vwrPosReal0based == vwrPosInTop0based && num == vwrPosReal0based)
				{
					return vwrScore;
				}
			}
			return scoresPage.getPageScore( (int)num);
		}

		public long getVwrCash()
		{
			return vwrCash;
		}
	}
}
