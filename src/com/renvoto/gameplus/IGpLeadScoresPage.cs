namespace com.renvoto.gameplus
{
	/// <summary>
	/// One page of leaderboard scores that pages forward and back, reports board, scope, totals and
	/// viewer entry, and gives scores by 0-based index.
	/// </summary>
	public interface IGpLeadScoresPage
	{
		void loadNextPage();
		void loadPrevPage();

		bool getIsPageContainsViewer();
		IGpLeadUsrScore getViewerScoreIfAny();
		int getLeadIndex0based();
		int getCustomInt();

		GameplusLeaderboardScope getLeadScope();
		long getLeadNumScores();
		int getPageNumScores();

		IGpLeadUsrScore getPageScore(int index0based);
	}
}
