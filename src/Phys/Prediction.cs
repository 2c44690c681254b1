/*
 * Builds the aim preview for a shot. Every ball's velocity is zeroed, the cue ball gets the shot
 * velocity and spin, and predictPos follows a small number of contacts through PredictBall
 * wrappers, each of which reports its stopping point through the shared resolver. The normal type
 * follows the first contact and then the resulting stops. bounceSuper follows one more contact:
 * either the cue ball's next contact after a cushion, or the struck ball's next contact after a
 * ball hit. Afterwards every wrapped ball is restored to its start position at rest.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Shared;

namespace Phys {
    public class Prediction : EventDispatcher {
        private CollisionManager collision;
        private CollisionResolver resolver;


        //-////
        // Конструктор
        //-////
        public Prediction(CollisionManager _collision, CollisionResolver _resolver) {
            this.collision = _collision;
            this.resolver = _resolver;
        }

        public void destroy() {
            this.collision = null;
            this.resolver = null;
        }

        public void predict(PhysBall _ball, float _cueRotate, float _cueForce, MyVector2D _spinVector, string _type, bool _timePredict) {

            List<IndBall> balls = this.collision.getBalls5();

            // Сбросить все скорости шаров
            for (int i = 0; i < balls.Count; i++) {
                PhysBall ball =  balls[i].ball;
                ball.setVelocity(0, 0);
            }

            // The force is raised to at least 1; for example, 0.3 becomes 1.
            if (_cueForce < 1) _cueForce = 1;

            // Without a time prediction the force is fixed at 100, and the wrappers start with
            // isStop set, so nextStop reports nothing and only the contact path is followed.
            if (!_timePredict) _cueForce = 100;

            //Определение параметров скорости и вращения
            _ball.setVelocity (_cueForce * Mathf.Cos(_cueRotate * Mathf.PI / 180), _cueForce * Mathf.Sin(_cueRotate * Mathf.PI / 180));
            _ball.setRotation2(_spinVector);
            this.predictPos(_ball, _type, _timePredict);
            // Spin is cleared here, while velocity and position were already reset by finish
            // inside predictPos.
            _ball.setRotation2(new MyVector2D(0, 0));
        }


        //-////
        // Вложенная Функция предсказания
        //-////
        // Контекст _ball - Шар которым надо производить удар
        // _type = тип предсказания (возможные значения "normal" и "bounceSuper")
        private void predictPos(PhysBall _ball, string _type, bool _timePredict) {

            //Виртуальный шар
            PredictBall bodyA = null;
            //Виртуальный шар
            PredictBall bodyB = null;


            // The search starts at time 0, and isStop is set when no timed prediction is wanted.
            PredictBall whiteBall = new PredictBall(_ball, !_timePredict, 0, this.collision, this.resolver);
            //Сохранение текущих координат чтобы отменить изменения в результате предсказания
            whiteBall.begin();

            if (_type == "normal") {
                //Ищем КЗС
                CollisionPoint cp = whiteBall.nextCollision();

                // For a cushion or corner, the cue ball's stop after the bounce is run; a pocket
                // or any other static contact ends the preview, since nextPull does nothing.
                if (cp.isStatic) {
                    if (cp.bodyB.collType2 == CollisionType.COLLISION_NORMAL || cp.bodyB.collType2 == CollisionType.COLLISION_NEAR) {
                        whiteBall.nextStop();
                    } else {
                        whiteBall.nextPull();
                    }
                } else {
                    //Создаём нового виртуального шара(того с которым столкнулись)
                    bodyA = new PredictBall((PhysBall)cp.bodyB, whiteBall.isStop, cp.t, this.collision, this.resolver);
                    bodyA.begin();
                    bodyA.nextStop();
                    whiteBall.nextStop();
                }
            }

            if(_type == "bounceSuper")  {
                //Ищем КЗС
                CollisionPoint cp = whiteBall.nextCollision();

                if (cp.isStatic) {
                    if (cp.bodyB.collType2 == CollisionType.COLLISION_NORMAL || cp.bodyB.collType2 == CollisionType.COLLISION_NEAR) {
                        //Столкновение с объектом, следующий за первым - основной шар и новое для него столкновение
                        cp = whiteBall.nextCollision();

                        if(cp.isStatic) { // Второе столкновение со статическим объектом

                            // When a stop point comes after the bounce, nothing further is
                            // followed.
                            if (cp.bodyB.shapeType == "Stop") { // Точка остановки
                                whiteBall.nextPull();
                            } else if (cp.bodyB.collType2 == CollisionType.COLLISION_NORMAL || cp.bodyB.collType2 == CollisionType.COLLISION_NEAR) { // Если причина коллизии - борт
                                whiteBall.nextStop();
                            } else {
                                whiteBall.nextPull();
                            }

                        } else {  // Виртуальный шар создаётся так же как и выше
                            bodyA = new PredictBall((PhysBall)cp.bodyB, whiteBall.isStop, cp.t, this.collision, this.resolver);
                            bodyA.begin();
                            whiteBall.nextStop();
                            bodyA.nextStop();
                        }
                    } else {
                        whiteBall.nextPull();
                    }

                } else  {
                    bodyA = new PredictBall((PhysBall)cp.bodyB, whiteBall.isStop, cp.t, this.collision, this.resolver);
                    bodyA.begin();
                    whiteBall.nextStop();
                    //Столкновение - второе
                    cp = bodyA.nextCollision();

                    if(cp.isStatic) { //Столкновение с неподвижным объектом
                        // A COLLISION_STOP contact ends the chain, while a cushion or corner hit
                        // runs the struck ball to its stop.
                        if (cp.bodyB.collType2 == CollisionType.COLLISION_STOP) {
                            bodyA.nextPull();
                        } else if (cp.bodyB.collType2 == CollisionType.COLLISION_NORMAL || cp.bodyB.collType2 == CollisionType.COLLISION_NEAR) {
                            bodyA.nextStop(); // Стандартное столкновение с бортом
                        } else {bodyA.nextPull();}

                    } else { //Столкновение с шаром
                        if (cp.bodyB.collType2 == CollisionType.COLLISION_STOP) {
                            bodyA.nextPull();
                        } else if((cp.bodyB as PhysBall).id == 0) { // Столкновение с основным шаром
                            bodyA.nextStop();
                        } else { // Столкновение с другим шаром
                            // A third ball, hit by the struck one, gets its own wrapper so that
                            // its stop is reported and its position is restored.
                            bodyB = new PredictBall((PhysBall)cp.bodyB, bodyA.isStop, cp.t, this.collision, this.resolver);
                            bodyB.begin();
                            bodyA.nextStop();
                            bodyB.nextStop();
                        }
                    }
                }

            }

            // Positions are restored in the order cue ball, first struck ball, second struck ball,
            // and only after that do the destroy calls drop the wrappers' references.
            whiteBall.finish();

            if (bodyA != null) {
                bodyA.finish();
            }

            if (bodyB != null) {
                bodyB.finish();
            }

            whiteBall.destroy();

            if (bodyA != null) {
                bodyA.destroy();
            }

            if (bodyB != null) {
                bodyB.destroy();
            }

        }
    }

}
