/*
 * One score entry in a top: owning player, score, rank and millisecond timestamp.
 */
using com.renvoto.gameplus;

namespace Bill.Game.Tour
{
    public interface ITourScore
    {
        IGpPlayer getOwner();
        long getScore();
        long getRank();
        long getTimestampMillis();
    }
}
