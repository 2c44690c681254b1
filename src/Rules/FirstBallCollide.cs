/*
 * Remembers which ball was involved in the first ball-to-ball collision of each movement. It
 * records id1 unless id1 is 0, in which case it records id2. The recorded id can be read directly
 * or mapped to its group through BallTypes.
 */
using Framework;
using Phys;

namespace Rules
{
    public class FirstBallCollide
    {
        private PhysWorld world;

        /// <summary>
        /// Reset to -1 at every movement start and set once by the first collision. With no
        /// collision yet, -1 maps to BALL_BLACK in BallTypes.getBallType.
        /// </summary>
        private int numFirst;

        public FirstBallCollide(PhysWorld _world)
        {
            world = _world;
            world.addEventListener<global::Phys.EventMovementStart>(onMovementStart);
            world.addEventListener<global::Phys.EventBallBallCollide>(onBallBallCollide);
        }

        public void destroy()
        {
            world.removeEventListener<global::Phys.EventMovementStart>(onMovementStart);
            world.removeEventListener<global::Phys.EventBallBallCollide>(onBallBallCollide);
            world = null;
        }

        private void onMovementStart(global::Phys.EventMovementStart _ev)
        {
            numFirst = -1;
        }

        private void onBallBallCollide(global::Phys.EventBallBallCollide _ev)
        {
            if (numFirst == -1)
            {
                // Id 0 is white in BallTypes, so a hit involving the white ball records the other
                // ball. Collisions are not filtered by physics state.
                numFirst = ((_ev.id1 != 0) ? _ev.id1 : _ev.id2);
            }
        }

        public BallType getFirstCollideType()
        {
            return BallTypes.getBallType(numFirst);
        }

        public int getFirstCollideId()
        {
            return numFirst;
        }
    }
}
