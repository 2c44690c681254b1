/*
 * Adds one ball to the table and puts it on a fixed spot. placeFoulBalls picks a ball id with
 * Util.random(1, 7) and creates it with createBall(…, true). It then keeps drawing one of six
 * preset x, y spots until world.replaceBall accepts one, and sets the ball there. The constructor
 * calls placeFoulBalls, so building the placer already places a ball.
 */
using Shared;
using Framework;
using Phys;
using UnityEngine;

namespace Rules
{
    public class AddBallPlacer : IFoulPlacer
    {
        private PhysWorld world;
        /// <summary>
        /// The six candidate spots: arrx[i] and arry[i] form one x, y pair, and all of them are
        /// filled in the constructor.
        /// </summary>
        private float[] arrx = new float[6];
        private float[] arry = new float[6];

        public AddBallPlacer(PhysWorld _world)
        {
            world = _world;
            arrx[0] = 646.45f;
            arry[0] = 144.1f;
            arrx[1] = 114f;
            arry[1] = 365.45f;
            arrx[2] = 646.45f;
            arry[2] = 365.45f;
            arrx[3] = 114f;
            arry[3] = 144.1f;
            arrx[4] = 380.45f;
            arry[4] = 144.1f;
            arrx[5] = 380.45f;
            arry[5] = 365.45f;
            // The ball is placed as soon as the placer is built, not only on later placeFoulBalls
            // calls.
            placeFoulBalls();
        }

        public void placeFoulBalls()
        {
            int ballId = Util.random(1, 7);
            world.createBall(ballId, true);
            float x;
            float y;
            // Draws a new random spot each time world.replaceBall returns false for the previous
            // one. The loop has no retry limit.
            do
            {
                int index = Util.random(0, 5);
                x = arrx[index];
                y = arry[index];
            }
            while (!world.replaceBall(ballId, x, y));
            // Runs only after replaceBall has accepted this spot, so the ball ends up at exactly
            // that x, y.
            world.setBallPosition3(ballId, x, y);
        }

        public void destroy()
        {
            world = null;
        }
    }
}
