/*
 * Maps a ball id to its group: 1 to 7 are solid, 9 and up are stripe, and 0 is white. Every other
 * id, which is 8 or any negative id such as -1, falls through to black.
 */
using Shared;
using Framework;
using Phys;

namespace Rules
{
    public class BallTypes
    {
        public BallTypes()
        {
        }

        public static BallType getBallType(int _id)
        {
            if ((_id >= 1 && _id <= 7))
            {
                return BallType.BALL_SOLID;
            }
            if (_id >= 9)
            {
                return BallType.BALL_STRIPE;
            }
            if (_id == 0)
            {
                return BallType.BALL_WHITE;
            }
            return BallType.BALL_BLACK;
        }
    }
}
