/*
 * Keeps a running count, per ball group, of balls that have gone in across the whole game, from
 * HIT-state physics events. Each EventBallInside adds one to the group given by BallTypes. Each
 * EventBallCreated that is not a start-of-game creation takes one away, so recreated balls stop
 * counting. Unlike CalcInsideBall, the counts are never reset at movement start.
 */
using Phys;
using System.Collections.Generic;

namespace Rules
{
    public class TypeBallCalculator
    {
        private PhysWorld world;

        /// <summary>
        /// A group missing from the dictionary means zero, which getInsideBalls returns for it.
        /// </summary>
        private Dictionary<BallType, int> tBallsInside;

        public TypeBallCalculator(PhysWorld _world)
        {
            world = _world;
            world.addEventListener<EventBallInside>(onBallInside);
            world.addEventListener<EventBallCreated>(onBallCreated);
            tBallsInside = new Dictionary<BallType, int>();
        }

        public void destroy()
        {
            if (world != null)
            {
                world.removeEventListener<EventBallInside>(onBallInside);
                world.removeEventListener<EventBallCreated>(onBallCreated);
                world = null;
            }
            tBallsInside = null;
        }

        private void onBallInside(EventBallInside _ev)
        {
            if (_ev.state != PhysState.PHYS_STATE_HIT)
            {
                return;
            }
            BallType ballType = BallTypes.getBallType(_ev.id);
            if (tBallsInside.ContainsKey(ballType))
            {
                tBallsInside[ballType]++;
            }
            else
            {
                tBallsInside.Add(ballType, 1);
            }
        }

        private void onBallCreated(EventBallCreated _ev)
        {
            if (_ev.state != PhysState.PHYS_STATE_HIT)
            {
                return;
            }

            // Balls created at game start were never counted in, so only later creations
            // decrement.
            if (!_ev.createOnStart)
            {
                BallType ballType = BallTypes.getBallType(_ev.id);
                // The indexer throws KeyNotFoundException unless a ball of this group was counted
                // in earlier.
                tBallsInside[ballType]--;
            }
        }

        public int getInsideBalls(BallType _type)
        {
            if (tBallsInside.ContainsKey(_type))
            {
                return tBallsInside[_type];
            }
            return 0;
        }
    }
}
