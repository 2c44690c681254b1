using Bill.Game.Tour;

namespace Game
{
	/// <summary>
	/// Leaderboard info: viewer position counted from 1, per-index user scores and viewer cash.
	/// </summary>
	public interface ILeadInfo
	{
		long getVwrPosIndex1Based();

		ITourScore getUsrScore(int index);
		long getVwrCash();
	}
}
