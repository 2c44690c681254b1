/*
 * Ball-placement controllers share IPlaceController and report positions through EventCtrlPlace,
 * whose finished flag marks the final position. AiPlaceController acts only on whole-field
 * placement, where it picks a random spot that the physics world accepts.
 */
using System;
using Bill.Game;
using Framework;
using Phys;
using Shared;

namespace Interaction
{
    public class AiPlaceController : IPlaceController
    {
        private PhysWorld world;
        private Random rand;

        public AiPlaceController(PhysWorld _world, Random _rand)
        {
            world = _world;
            rand = _rand;
        }

        public override void activate(bool _b)
        {
        }

        public override void startPlace()
        {
        }

        /// <summary>
        /// Draws integer points with x in 85..674 and y in 110..389, since Random.Next(n) returns
        /// 0..n-1. It stops at the first point for which world.replaceBall(0, x, y) returns true
        /// and reports that point as finished. The loop has no attempt limit.
        /// </summary>
        public override void startPlaceAllField()
        {
            float x;
            float y;
            do
            {
                x = 85 + rand.Next(590);
                y = 110 + rand.Next(280);

            } while (!world.replaceBall(0, x, y));

            dispatchEvent(new EventCtrlPlace(x, y, true));
        }

        public override void destroy()
        {
            world = null;
        }
    }

    public class EventCtrlPlace
    {
        public bool finished;
        public float x;
        public float y;

        public EventCtrlPlace(float _x, float _y, bool _finished)
        {
            finished = _finished;
            x = _x;
            y = _y;
        }
    }

    public abstract class IPlaceController : EventDispatcher
    {
        public abstract void activate(bool _b);
        public abstract void startPlace();
        public abstract void startPlaceAllField();
        public abstract void destroy();

        public IPlaceController()
        {
        }
    }
}
