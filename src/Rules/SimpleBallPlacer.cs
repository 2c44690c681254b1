/*
 * Brings back only the white ball (id 0): if it went in during the last movement, it is recreated
 * and set at the fixed point 150, 250. Otherwise nothing happens.
 */
using Shared;
using Framework;
using Phys;
using UnityEngine;

namespace Rules
{
    public class SimpleBallPlacer : IFoulPlacer
    {
        private PhysWorld world;
        private CalcInsideBall insideBalls;

        public SimpleBallPlacer(PhysWorld _world, CalcInsideBall _insideBalls)
        {
            world = _world;
            insideBalls = _insideBalls;
        }

        public void placeFoulBalls()
        {
            if (insideBalls.isBallInside(0))
            {
                // Created with false, as PreviousBallPlacer does, whereas AddBallPlacer passes
                // true.
                world.createBall(0, false);
                world.setBallPosition3(0, 150f, 250f);
            }
        }

        public void destroy()
        {
            world = null;
            insideBalls = null;
        }
    }
}
