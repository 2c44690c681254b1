/*
 * Leaderboard scopes and a service that submits scores and shows or loads score pages by 0-based
 * board index.
 */
namespace com.renvoto.gameplus
{
	/// <summary>
	/// Values 1 to 3 are global and 4 to 6 friends, each daily, weekly, then all-time; the default
	/// value 0 is unnamed.
	/// </summary>
	public enum GameplusLeaderboardScope
        {
            GLOBAL_DAILY = 1,
            GLOBAL_WEEKLY = 2,
            GLOBAL_ALLTIME = 3,
            FRIENDS_DAILY = 4,
            FRIENDS_WEEKLY = 5,
            FRIENDS_ALLTIME = 6
        }

	public interface IGpLeaderboards : IGpService
	{
		void submitScore(int ldrbrdIndex0based, long score, string tag);
		void displayLeaderboard(int ldrbrdIndex0based);
		void loadVwrCenteredScoresPage(int ldrbrdIndex0based, GameplusLeaderboardScope scope, int pageSize);
        /// <summary>
        /// Unlike loadVwrCenteredScoresPage, this call takes an extra customInt.
        /// </summary>
        void loadTopScoresPage(int ldrbrdIndex0based, GameplusLeaderboardScope scope, int pageSize, int customInt);
	}
}
