/*
 * Puts balls back where they stood when the last movement began. On each EventMovementStart it
 * snapshots the position of every ball returned by world.collision.getBalls5(), keyed by id.
 * placeFoulBalls recreates the snapshotted balls that went in, according to CalcInsideBall, and
 * moves every snapshotted ball back to its stored x, y.
 */
using Shared;
using Framework;
using Phys;
using System.Collections.Generic;
using UnityEngine;

namespace Rules
{
    public class PreviousBallPlacer : IFoulPlacer
    {
        private PhysWorld world;
        private CalcInsideBall insideBalls;

        /// <summary>
        /// Null until the first movement start, then replaced by a fresh dictionary at each one.
        /// </summary>
        private Dictionary<int, MyVector2D> store;

        public PreviousBallPlacer(PhysWorld _world, CalcInsideBall _insideBalls)
        {
            world = _world;
            world.addEventListener<EventMovementStart>(onMovementStart);
            insideBalls = _insideBalls;
        }

        public void destroy()
        {
            world.removeEventListener<EventMovementStart>(onMovementStart);
            world = null;
            insideBalls = null;
        }

        private void onMovementStart(EventMovementStart _ev)
        {
            store = new Dictionary<int, MyVector2D>();
            List<IndBall> balls = world.collision.getBalls5();
            foreach (IndBall ib in balls)
            {
                PhysBall ball = ib.ball;
                int id = ib.id;
                // Dictionary.Add throws if getBalls5 lists the same id twice.
                store.Add(id, new MyVector2D(ball.r0.x, ball.r0.y));
            }
        }

        public void placeFoulBalls()
        {
            foreach (KeyValuePair<int, MyVector2D> kv in store)
            {
                int key = kv.Key;
                // Balls still on the table are not recreated; they are only moved back.
                if (insideBalls.isBallInside(key))
                {
                    world.createBall(key, false);
                }
                world.setBallPosition3(key, kv.Value.x, kv.Value.y);
            }
        }
    }
}
