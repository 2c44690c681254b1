/*
 * Steps a single ball through its own contacts for the aim preview and lets the caller reset it
 * afterwards. begin stores the start position, nextCollision resolves the ball's next contact, and
 * nextStop runs the ball to its resting point, which makes the resolver dispatch
 * EventPredictBallStop with the distance covered. finish then returns the ball to the stored
 * position at rest. isStop marks a ball whose stop is not to be reported, so nextStop does nothing
 * for it.
 */
using UnityEngine;
using Shared;

namespace Phys {
    public class EventPredictBallStop {
        public int id;            // Ид шара
        public MyVector2D stopPos; // Позиция остановки
        /// <summary>
        /// The distance from the last base position to the stop point; it is 0 unless the stop was
        /// resolved as the last contact.
        /// </summary>
        public float stopDist;

        public EventPredictBallStop(MyVector2D _stopPos, float _stopDist, int _id) {
            this.id = _id;
            this.stopDist = _stopDist;
            this.stopPos = _stopPos;
        }
    }

    // Класс - содержащий в себе метод прогона одного шара по коллизиям
    public class PredictBall {

        private CollisionManager collision;
        private CollisionResolver resolver;
        private PhysBall physBall;
        private MyVector2D sr0;

        public bool isStop;

        //-////
        // CONSTRUCTOR //
        //-////
        public PredictBall(PhysBall _ball, bool _isStop, float _time, CollisionManager _collision, CollisionResolver _resolver) {
            this.collision = _collision;
            this.resolver = _resolver;
            this.physBall = _ball;
            // Sets the time from which this ball's contacts are searched, for example the moment
            // another ball struck it.
            this.physBall.nearCp.t = _time;
            this.sr0 = new MyVector2D(0, 0);
            this.isStop = _isStop;
        }

        public CollisionPoint nextCollision() {
            float time = this.physBall.nearCp.t;
            this.collision.findBallNearestCollision(this.physBall, time);
            //При столкновении с точкой остановки сохраняем скорость и вращение шара и "останавливаем" его
            if (this.physBall.nearCp.bodyB.shapeType == "Stop") {
                PhysBall bodyA = (PhysBall)this.physBall.nearCp.bodyA;
                // These copies are taken before resolveContact zeroes the ball's velocity and
                // spin.
                MyVector2D temp1 = bodyA.v0.clone().clampEquals(1000);
                MyVector2D temp2 = bodyA.spin2.clone();
                if (!this.isStop) {
                    this.resolver.resolveContact(this.physBall.nearCp);
                    time = this.physBall.nearCp.t;
                }
                //Возвращаем параметры скорости и вращения обратно после "заморозки"
                bodyA.setVelocity(temp1.x, temp1.y);
                bodyA.setRotation2(temp2);
                this.collision.findBallNearestCollision(this.physBall, time);
                this.isStop = true;
            }
            // Resolves whichever contact is nearest now, which also changes the velocity and base
            // position of any ball that this one hits.
            this.resolver.resolveContact(this.physBall.nearCp);
            return this.physBall.nearCp;
        }

        public void nextPull() {}

        public void nextStop() {
            if (this.isStop) return;
            // When no stop point is found for the ball, nothing is resolved or reported.
            if (!this.collision.findStopCollision(this.physBall)) return;
            //Определяем последние координаты шара
            this.resolver.resolveContact(this.physBall.nearCp, true);
        }

        // Начало просчёта (сохраняем текущие координаты, чтобы потом сбросить на них)
        public void begin() {
            this.sr0.copy(this.physBall.getR0());
        }

        // окончание просчёта
        public void finish() {
            // Puts the ball back at the position saved by begin, with zero velocity and its time
            // line at 0.
            this.physBall.setR0V0T0(this.sr0.x, this.sr0.y, 0, 0, 0);
            this.physBall.r.setTo(this.sr0.x, this.sr0.y);
            this.physBall.stopTime = 0;
        }

        public void destroy() {
            this.sr0 = null;
            this.physBall = null;
            this.collision = null;

        }

    }

}
