/*
 * Scores shots in the points quest from HIT-state physics events. During a movement it counts
 * balls in and wall hits that come before the first ball-ball contact. When the rules dispatch
 * EventRulesSuccess, a foul-free successful move adds points; any other move resets the
 * multiplier. currentPoints rises by 10 per ball scored and carries across successful moves, while
 * the per-move counters reset on every success event. A white ball going in marks the move as
 * fouled, which stops per-ball preview events and blocks scoring.
 */
using Framework;
using Phys;
using UnityEngine;

namespace Rules
{
    public class PointCalculation : EventDispatcher
    {
        private PhysWorld world;
        private IGameRules rules;		// subscription

        /// <summary>
        /// Counted only while ballCollide is false, that is, before any ball-ball hit in the
        /// current move.
        /// </summary>
        private int numWallCollide;
        private int numBallsInside;
        private bool ballCollide;

        /// <summary>
        /// Starts at 10 and grows by 10 per ball scored in a good move. It drops back to 10 after
        /// any other move; getMultiplier returns it divided by 10.
        /// </summary>
        private int currentPoints;
        private int totalPoints;

        /// <summary>
        /// Threshold compared against totalPoints by enoughPoints.
        /// </summary>
        private int needCount;

        private bool foulOccur;

        public PointCalculation(PhysWorld _world, IGameRules _rules, int _needCount)
        {
            needCount = _needCount;
            currentPoints = 10;
            totalPoints = 0;

            world = _world;
            world.addEventListener<EventBallInside>(onEventBallInside);
            world.addEventListener<EventBallBallCollide>(onBallBallCollide);
            world.addEventListener<EventBallWallCollide>(onBallWallCollide);

            rules = _rules;
            rules.addEventListener<EventRulesSuccess>(onMoveSuccessState);
        }

        public void destroy()
        {
            world.removeEventListener<EventBallInside>(onEventBallInside);
            world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
            world.removeEventListener<EventBallWallCollide>(onBallWallCollide);
            world = null;

            rules.removeEventListener<EventRulesSuccess>(onMoveSuccessState);
            rules = null;
        }

        private void onEventBallInside(EventBallInside _e)
        {
            if (_e.state != PhysState.PHYS_STATE_HIT)
            {
                return;
            }

            // Id 0 is the white ball. Once it goes in, the rest of the move produces no preview
            // events and onMoveSuccessState scores nothing.
            if (_e.id == 0)
            {
                foulOccur = true;
            }

            if (foulOccur)
            {
                return;
            }

            // calc points
            int p = (int)((currentPoints + numBallsInside * 10) * (1f + numWallCollide * 0.5f));

            // Example: with two balls already in and one wall hit, p = (10 + 20) * 1.5 = 45 and
            // userP = 2 * 10 + 1 = 21.
            int userP = numBallsInside * 10 + numWallCollide;
            this.dispatchEvent<EventQuestInfo>(new EventQuestInfo(QuestInfoType.STATE_POINTS2, userP, p, _e.id2));
            

            // Incremented after the event is sent, so the first ball of a move reports zero balls
            // in.
            numBallsInside++;
        }

        private void onBallBallCollide(EventBallBallCollide _e)
        {
            if (_e.state != PhysState.PHYS_STATE_HIT)
            {
                return;
            }
            ballCollide = true;
        }


        private void onBallWallCollide(EventBallWallCollide _e)
        {
            if (_e.state != PhysState.PHYS_STATE_HIT)
            {
                return;
            }

            if (!ballCollide)
            {
                numWallCollide++;
            }
        }

        private void onMoveSuccessState(EventRulesSuccess _e)
        {
            // Scores only if there is no foul state, the success state is above zero as an int,
            // and the white ball did not go in.
            if (_e.foulState == 0 && (int)_e.successState > 0 && !foulOccur)
            {
                for (int i = 0; i < numBallsInside; i++)
                {
                    // Example: two balls, one wall, currentPoints 10 gives 30 + 60 = 90, and
                    // currentPoints ends at 30.
                    totalPoints += (int)((float)(currentPoints * numBallsInside) * (1f + (float)numWallCollide * 0.5f));
                    currentPoints += 10;
                }
            }
            else
            {
                currentPoints = 10;
            }
            // Prints progress as total over needed points.
            Debug.Log(totalPoints.ToString() + "/" + needCount.ToString());
            // Per-move counters reset after every success event, scored or not, ready for the next
            // move.
            numWallCollide = 0;
            numBallsInside = 0;
            ballCollide = false;
            foulOccur = false;
        }

        public int calcFinishPoints()
        {
            int p = totalPoints;
            int cp = currentPoints;
            // Repeats the scoring loop on copies, so it previews the total including the current
            // move without changing any state. This loop does not check foulOccur.
            for (int i = 0; i < numBallsInside; i++)
            {
                p += (int)((float)(cp * numBallsInside) * (1f + (float)numWallCollide * 0.5f));
                cp += 10;
            }
            return p;
        }

        public bool enoughPoints()
        {
            return totalPoints >= needCount;
        }

        public int getPoints()
        {
            return totalPoints;
        }

        public int getNeedPoints()
        {
            return needCount;
        }

        public int getMultiplier()
        {
            // Integer division, so a currentPoints of 30 returns 3.
            return currentPoints / 10;
        }
    }
}
