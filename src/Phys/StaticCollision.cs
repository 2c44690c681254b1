/*
 * Checks whether a ball at its initial position r0 overlaps any other listed ball, comparing
 * centre distance with twice a radius. The distance must be strictly smaller, so with radius 10,
 * centres 19.9 apart overlap and centres 20 apart do not.
 */
using System.Collections.Generic;
using Shared;

namespace Phys
{
    public class StaticCollision
    {
        public static bool checkBallBallsCollision(int _ballID, CollisionManager _collision, List<IndBall> _ballsArr) // _ball in initial position
        {
            PhysBall b1 = _collision.getBallById(_ballID);

            for (int s = 0; s < _ballsArr.Count; s++)
            {
                int i2 = _ballsArr[s].id;
                if (i2 == _ballID)
                {
                    continue;
                }

                if (checkBallBallCollision(_ballsArr[s].ball, b1))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool checkBallBallCollision(PhysBall _b1, PhysBall _b2)
        {
            // The radius used is the listed ball's, not that of the ball being checked.
            float dist = _b1.getR0().distance(_b2.getR0());
            if (dist < _b1.radius * 2.0f)
            {
                return true;
            }
            return false;
        }
    }
}
