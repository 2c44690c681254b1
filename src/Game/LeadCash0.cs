/*
 * Keeps a per-tour cash baseline in Store so it survives restarts. Each submitCash records the
 * latest cash. When the tour index changes, the last submitted cash becomes the baseline that
 * getCash0 returns.
 */
using Bill.Game;
using Bill.Game.Tour;

namespace Game
{
	public class LeadCash0
	{
		private int currTourIndex;
		private long lastTourCash;
		private long prevTourCash;
		
		private string keyCurrTourIndex = "keyCurrTourIndex";
		private string keyLastTourCash = "keyLastTourCash";
		private string keyPrevTourCash = "keyPrevTourCash";

		public LeadCash0()
		{
			currTourIndex = Store.get().getInt(keyCurrTourIndex, 0);
			lastTourCash = Store.get().getLong(keyLastTourCash, 0);
			prevTourCash = Store.get().getLong(keyPrevTourCash, 0);
		}
		
		public void setTourIndex(int _currTourIndex)
		{
			// Acts only on a real change, for example tour 2 to 3 after a last submit of 500 makes
			// the baseline 500. lastTourCash itself is not reset.
			if (_currTourIndex != currTourIndex)
			{
				currTourIndex = _currTourIndex;
				
				prevTourCash = lastTourCash;
				
				Store.get().setInt(keyCurrTourIndex, currTourIndex);
				Store.get().setLong(keyPrevTourCash, prevTourCash);
			}
		}
		
		public void submitCash(long _score)
		{
			lastTourCash = _score;
			Store.get().setLong(keyLastTourCash, lastTourCash);
		}

		public long getCash0()
		{
			return prevTourCash;
		}
	}
}
