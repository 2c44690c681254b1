using Bill.Game.Tour;

namespace Game
{
	/// <summary>
	/// Previous tournament, shown exactly as the server ranked it.
	/// </summary>
	public class LeadInfoPrev : ILeadInfo
	{
		private ITourTop tourTop;

		public LeadInfoPrev()
		{}

		public void setTourTop(ITourTop _tourTop)
		{
			tourTop = _tourTop;
		}

		public long getVwrPosIndex1Based()
		{
			if (tourTop.getViewerScoreIfAny() != null)
			{
				return tourTop.getViewerScoreIfAny().getRank();
			}
			// With no viewer entry, the position just after the last top score is given.
			return tourTop.getTopScoresCount() + 1;
		}

		public ITourScore getUsrScore(int index0based)
		{
			return tourTop.getFirstPage().getPageScore(index0based);
		}

		public long getVwrCash()
		{
			if (tourTop.getViewerScoreIfAny() != null)
			{
				return tourTop.getViewerScoreIfAny().getScore();
			}
			return 0;
		}
	}
}
