namespace com.renvoto.gameplus
{
	/// <summary>
	/// Viewer's score, rank and total score count for one board index and scope.
	/// </summary>
	public interface IGpLeadVwrScore
	{
		int getIndex();

		GameplusLeaderboardScope getScope();
		long getVwrScore();
		long getVwrRank();

		long getNumScores();
	}
}
