/*
 * Plays a shot to its end in one synchronous call and then puts every ball back, so listeners can
 * watch the outcome without the table changing. doHit2 records each ball's start position in r0Arr
 * and sets the cue ball moving. update then resolves contacts one by one through CollisionResolver
 * until none is left. Balls pocketed during the run are removed from the manager, recreated
 * afterwards, and every ball returns to its recorded position. processInterrupted is cleared when
 * update starts and checked after each resolved contact, so interrupt only has an effect if it is
 * called while that loop is running.
 */
using UnityEngine;


using System.Collections.Generic;
using Framework;
using Shared;
using Phys;

///////////////////////////////
// ФИКТИВНОЕ ПЕРЕДВИЖЕНИЕ шаров //
///////////////////////////////

namespace Phys {
    public class Fiction : EventDispatcher {

        private CollisionPoint nearestCp = new CollisionPoint(0);
        private CollisionManager collision;
        private CollisionResolver resolver;
        private List<IndBall> ballsArr;

        /// <summary>
        /// Each ball's start position keyed by id, filled on every doHit2 and read back by
        /// stopProcess2; entries persist between runs and are overwritten in place.
        /// </summary>
        private Dictionary<int, MyVector2D> r0Arr;
        private List<int> removedBalls;

        bool processInterrupted;


        //-////
        // CONSTRUCTOR //
        //-////
        public Fiction(CollisionResolver _resolver, CollisionManager _collision, List<IndBall> _balls) {
            this.resolver = _resolver;
            this.collision = _collision;
            this.ballsArr = _balls;

            this.r0Arr = new Dictionary<int, MyVector2D>();
            this.removedBalls = new List<int>();

        }

        public void destroy() {
            this.nearestCp = null;
            this.resolver = null;
            this.collision = null;
            this.ballsArr = null;

            this.r0Arr = null;

            this.removedBalls = null;
        }

        public void doHit2(int _id, float _cueRotate, float _cueForce, MyVector2D _spin) {
            // Subscribed only for the duration of the run: pocketed balls have to leave the
            // manager so later contact searches skip them, and stopProcess2 removes this listener
            // again.
            this.resolver.addEventListener<EventBallInside>(this.onBallInside);
            for (int i = 0; i < this.ballsArr.Count; i++) {
                int n = this.ballsArr[i].id;
                PhysBall ball = this.ballsArr[i].ball;

                if (!r0Arr.ContainsKey(n)) r0Arr.Add(n, new MyVector2D(0, 0));
                r0Arr[n].copy(ball.getR0());
                ball.setVelocity(0,0);
            }
            PhysBall itBall = this.collision.getBallById(_id);
            // The angle is given in degrees; for example, 90 with a force of 100 gives a velocity
            // of about (0, 100).
            itBall.setVelocity(_cueForce * Mathf.Cos(_cueRotate / 180 * Mathf.PI),
                                _cueForce * Mathf.Sin(_cueRotate / 180 * Mathf.PI));
            itBall.setRotation2(_spin);
            // After the cue ball's velocity changes, every ball's contacts are recomputed from
            // time 0, and only then is the earliest contact taken.
            this.collision.updateAllBall(0);
            nearestCp.copy(this.collision.findNearestCollisionThrowBalls());
            this.update();
        }

        public void interrupt() {
            processInterrupted = true;
        }

        private void onBallInside(EventBallInside _ev) {
            this.collision.removeBall(_ev.id);
            removedBalls.Add(_ev.id);
        }

        private void update() {

            processInterrupted = false;
            do {
                this.resolver.resolveContact(this.nearestCp);
                if (processInterrupted) {
                    break;
                }
                if (this.nearestCp.bodyA is PhysBall)
                    this.collision.updateBallCollision((PhysBall)this.nearestCp.bodyA, this.nearestCp.t);
                if (this.nearestCp.bodyB is PhysBall)
                    this.collision.updateBallCollision((PhysBall)this.nearestCp.bodyB, this.nearestCp.t);

                CollisionPoint newCp = this.collision.findNearestCollisionThrowBalls();
                if (newCp != null) {
                    this.nearestCp.copy(newCp);
                } else {
                    // No contact remains, so t is set to the value that ends the loop condition.
                    this.nearestCp.t = 20000;
                }
            } while (this.nearestCp.t < 20000);
            stopProcess2();
            this.dispatchEvent <EventBallAllStop>(new EventBallAllStop());
        }

        private void stopProcess2() {

            // Each ball pocketed during the run is created again and announced with the AI state,
            // so listeners can put it back on the table.
            foreach(int n in removedBalls) {
                this.collision.createBall(n, PhysWorld.BALL_RADIUS);
                this.dispatchEvent<EventBallCreated>(new EventBallCreated(n,PhysState.PHYS_STATE_AI, false));
            }
            removedBalls.Clear();
            

            foreach (IndBall iBall in ballsArr) {
                
                int n = iBall.id;
                PhysBall ball = iBall.ball;

                // Every ball in ballsArr needs an entry here; doHit2 adds one for each ball
                // present when it ran.
                MyVector2D shadowPos = this.r0Arr[n];
                // Zero velocity and time 0 reset the ball's time line, and setting stopTime to 0
                // keeps it consistent, leaving the ball at rest at its start spot.
                ball.setR0V0T0(shadowPos.x, shadowPos.y, 0, 0, 0);
                ball.r.setTo(shadowPos.x, shadowPos.y);
                ball.stopTime = 0;
                ball.changeT0(0);
            }
            resolver.removeEventListener<EventBallInside>(this.onBallInside);
        }

    }

}
