using System;

namespace com.renvoto.gameplus
{
	/// <summary>
	/// One score entry: owner, score, rank, tag and a timestamp in milliseconds.
	/// </summary>
	public interface IGpLeadUsrScore
	{
		IGpPlayer getOwner();
		long getScore();
		long getRank();
		String getScoreTag();
		long getTimestampMillis();
	}
}
