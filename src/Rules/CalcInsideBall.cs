/*
 * Records which balls were reported inside through EventBallInside during the current movement.
 * Each one is keyed by ball id and stores the event's id2 string. The record is cleared on every
 * EventMovementStart, so queries only reflect the latest movement. Unlike the other listeners
 * here, it does not filter events by physics state.
 */
using Framework;
using Phys;
using System.Collections.Generic;
using UnityEngine;

namespace Rules
{
    public class CalcInsideBall
    {
        private PhysWorld w;

        /// <summary>
        /// Maps a ball id to the id2 of its first EventBallInside in this movement. A repeat event
        /// for the same id keeps the first value.
        /// </summary>
        private Dictionary<int, string> ballsInside = new Dictionary<int, string>();

        public CalcInsideBall(PhysWorld _w)
        {
            w = _w;
            w.addEventListener<EventBallInside>(onBallInside);
            w.addEventListener<EventMovementStart>(onMovementStart);
        }

        public void destroy()
        {
            ballsInside = null;
            if (w != null)
            {
                w.removeEventListener<EventBallInside>(onBallInside);
                w.removeEventListener<EventMovementStart>(onMovementStart);
                w = null;
            }
        }

        private void onBallInside(EventBallInside _ev)
        {
            if (!(ballsInside.ContainsKey(_ev.id)))
            {
                ballsInside.Add(_ev.id, _ev.id2);
            }
        }

        private void onMovementStart(EventMovementStart _ev)
        {
            // Because this runs at every movement start, counts and lookups cover only the shot
            // now in progress or just finished.
            ballsInside.Clear();
        }

        public int getBallsInsideCount()
        {
            return ballsInside.Count;
        }

        public bool isBallInside(int _ballId)
        {
            return ballsInside.ContainsKey(_ballId);
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Holders see later additions and the clear at
        /// the next movement start.
        /// </summary>
        public Dictionary<int, string> getBallsInside()
        {
            return ballsInside;
        }
    }
}
