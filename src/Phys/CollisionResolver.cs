using UnityEngine;
using Framework;
using Shared;

namespace Phys {
	/// <summary>
	/// Applies a single contact to the bodies involved, then sends the matching event.
	/// </summary>
	public class CollisionResolver : EventDispatcher {

		/// <summary>
		/// This gives coefn = (1 + 1.25) / (-2.5) = -0.9, so the impulse is -0.9 times the closing
		/// speed along the normal.
		/// </summary>
		private const float elCoef = -1.25f;
		private const float rtCoef = 0.225f;
		private const float utCoef = 0.5f;
		private const float utsCoef = 0.25f;


        public CollisionResolver() {
		}

		public void destroy() {
		}
		// Обработка КЗС
		// Контекст cp - объект CollisionPoint описывающий КЗС
		// Контекст lastContact - если это событие остановки шара, то нужно пересчитать и передать пройденное расстояние
		public void resolveContact(CollisionPoint cp, bool lastContact = false) {

			if (cp.bodyB.shapeType == "Stop") { // обработка точки остановки
				//Пересчитываются параметры физического шара в момент остановки
				PhysBall bodyA = (PhysBall) cp.bodyA;
				bodyA.calcPosition(cp.t);
				float rDist = 0;


				// Если это последний контакт, вычисляется пройденное расстояние
				if (lastContact) {
					rDist = (float)bodyA.r0.distance(bodyA.r);
				}

				//Параметры из предыдущего пересчёта
				bodyA.setR0(bodyA.r.x, bodyA.r.y);
				bodyA.changeT0(cp.t);

				//Остановка шара
				bodyA.setVelocity(0, 0);

				//Параметры для правильной остановки шаров при prediction
				bodyA.stopTime = (float)-10000;
				bodyA.spin2.setTo(0,0);


				// Отправляется событие - Остановка шара

				this.dispatchEvent<EventPredictBallStop>( new EventPredictBallStop(bodyA.r,rDist, bodyA.id));
				return;
			}

			if (cp.isStatic) {


                if(cp.bodyB.collType2 == CollisionType.COLLISION_NORMAL ||
                        cp.bodyB.collType2 == CollisionType.COLLISION_NEAR) { // Определение отскока от борта

                    //Соударение с бортом или углом
                    PhysBall bodyA = (PhysBall) cp.bodyA;

                    //Пересчитать основные параметры для аналитических рассчётов
                    bodyA.calcPosition(cp.t);
                    bodyA.setR0(bodyA.r.x, bodyA.r.y);
                    MyVector2D v1 = bodyA.getVelocity(cp.t);
                    float magn = v1.magnitude();
                    // Divides by the speed, which assumes the ball is moving at contact.
                    MyVector2D T = v1.div(magn);

                    // Определяет направление отскока относительно борта или другого объекта
                    MyVector2D norm = new MyVector2D(0,0);
                    if (cp.bodyB is Line) { // Борт
                        norm.copy(cp.n);
                    } else { // Угол
                        norm.setTo(bodyA.r.x, bodyA.r.y);
                        norm.minusEquals(((Dot)cp.bodyB).r0);
                        norm.normalizeEquals();
                    }

                    // Проекция вектора скорости на нормаль
                    float NV1 = v1.dot(norm);
                    float force = Mathf.Abs(NV1 / magn);

                    // Отражение нормальной составляющей скорости
                    float NV2 = UsefulFunc.toPrecision(NV1 * -1.8f, 6);
                    v1.plusEquals(norm.mult(NV2));

                    //Вычисляем вектор поворота угла (на 90 градусов)
                    MyVector2D LHT = norm.leftHandNormal();

                    //Проекция скорости на данный угол в масштабе
                    float force2 = v1.dot(LHT) * -1;

                    //Используя Пифагора высчитываем длину
                    float force3 = UsefulFunc.toPrecision(NV2*NV2 + force2*force2, 6);
                    force3 = UsefulFunc.toPrecision(Mathf.Sqrt(force3), 6);

                    // Определяем коэффициент на который требуется умножить
                    float count = UsefulFunc.toPrecision(NV2 / force3 * utCoef, 6);

                    // координаты полученного вектора
                    force3 = UsefulFunc.toPrecision(force2 * count, 6);
                    v1.plusEquals(LHT.mult(force3));

                    //Добавим еще один вектор зависимый от бокового вращения
                    // и умножим с коэффициентом 0.225
                    float spinX = bodyA.spin2.x;
                    force3 = UsefulFunc.toPrecision(spinX * rtCoef, 6);
                    force3 = UsefulFunc.toPrecision(force3 * NV2, 6);
                    v1.plusEquals(LHT.mult(force3));

                    // И вектор вдоль направления движения, зависящий от вертикального вращения
                    force3 = UsefulFunc.toPrecision(-utsCoef * bodyA.spin2.y, 6);
                    force3 = UsefulFunc.toPrecision(force3 * NV2, 6);
                    v1.plusEquals(T.mult(force3));

                    //Если скорость направлена в борт, убираем нормальную составляющую
					if (UsefulFunc.less(v1.dot(norm), 0, 6)) {
						v1.plusEquals(norm.mult(v1.dot(norm)*-1));
					}

                    // Изменить вычисленные параметры
                    bodyA.changeT0(cp.t);
                    bodyA.setVelocity(v1.x, v1.y);
                    bodyA.spin2.setTo(0,0);

                    //Отправляем событие об отскоке от борта
                    this.dispatchEvent<EventBallWallCollide>( new EventBallWallCollide(bodyA.id, NV2, bodyA.r.x, bodyA.r.y,
                                                                v1.x, v1.y, force, cp.bodyB.collType2, cp.bodyB.shapeType));
				}else { // Определение попадания шара в лузу
					//Параметры для вычисления силы коллизии
					PhysBall bodyA = (PhysBall) cp.bodyA;
					MyVector2D v1 = bodyA.getVelocity(cp.t);
					float magn = v1.magnitude();

					//Остановка шара
					bodyA.calcPosition(cp.t);
					bodyA.setR0(bodyA.r.x, bodyA.r.y);
					bodyA.setVelocity(0, 0);
                    bodyA.spin2.setTo(0,0);

					Dot bodyB = (Dot) cp.bodyB;

					//Событие - попадания в лузу
					this.dispatchEvent<EventBallInside>(new EventBallInside( bodyA.id, bodyB.id, bodyA.r.x, bodyA.r.y, magn));
				}
			}else {
				//Рассчёт взаимодействия двух шаров

				PhysBall bodyA = (PhysBall) cp.bodyA;
				PhysBall bodyB = (PhysBall) cp.bodyB;

                bodyA.calcPosition(cp.t);
                bodyA.setR0(bodyA.r.x, bodyA.r.y);

                bodyB.calcPosition(cp.t);
                bodyB.setR0(bodyB.r.x, bodyB.r.y);

				MyVector2D norm = bodyA.r.minus(bodyB.r);
				norm.normalizeEquals();

                MyVector2D v1 = bodyA.getVelocity(cp.t);
				MyVector2D v2 = bodyB.getVelocity(cp.t);
				// These are the directions before the impulse, used for follow and draw along each
				// ball's own path. A zero velocity gives a zero direction.
				MyVector2D T1 = v1.normalize();
				MyVector2D T2 = v2.normalize();
				MyVector2D vsum = v1.minus(v2);

				float coefn = UsefulFunc.toPrecision(elCoef * 2, 6);
				coefn = UsefulFunc.toPrecision((1 - elCoef)/coefn, 6);
				float force = UsefulFunc.toPrecision(coefn*vsum.dot(norm), 6);

				v1.plusEquals(norm.mult(force));
				v2.plusEquals(norm.mult(-force));

				MyVector2D lhn = norm.leftHandNormal();

				// rotation
				float rot = bodyB.spin2.x + bodyA.spin2.x;
				coefn = UsefulFunc.toPrecision(rtCoef * force, 6);
				coefn = UsefulFunc.toPrecision(rot * coefn, 6);
				v1.plusEquals(lhn.mult(coefn));
				v2.plusEquals(lhn.mult(-coefn));

				//us
				coefn = UsefulFunc.toPrecision(utCoef * force, 6);
				v1.plusEquals(T1.mult(-UsefulFunc.toPrecision(coefn * bodyA.spin2.y, 6)));
				v2.plusEquals(T2.mult(-UsefulFunc.toPrecision(coefn * bodyB.spin2.y, 6)));

				bodyA.changeT0(cp.t);
                bodyB.changeT0(cp.t);

				bodyA.setVelocity(v1.x, v1.y);
				bodyB.setVelocity(v2.x, v2.y);

				bodyA.spin2.setTo(0,0);
				bodyB.spin2.setTo(0,0);

				this.dispatchEvent<EventBallBallCollide>(new EventBallBallCollide( bodyA.id, bodyB.id, force, bodyA.r0.x, bodyA.r0.y,
														v1.x, v1.y, bodyB.r0.x, bodyB.r0.y, v2.x, v2.y));
			}

		}
	}
}
