using UnityEngine;
using Shared;

namespace Phys {
    // Абстрактный класс, от которого наследуются фигуры - участники коллизий
    public class Shape {
        public string shapeType;
        public CollisionType  collType2;

        public Shape(string _shapeType) {
            this.collType2 = CollisionType.COLLISION_NONE;
            this.shapeType = _shapeType;
        }
    }

    // Неподвижные точки - Лунки, углы столов, также таким образом реализована
    // коллизия с углами столов
    public class Dot : Shape {
        public MyVector2D r0;
        public string id;

        public Dot(float _x1, float _y1, CollisionType _collType, string _id = null) : base ("Dot") {
            this.collType2 = _collType;
            this.id = _id;
            this.r0 = new MyVector2D(_x1, _y1);

        }
    }


    // Неподвижные линии - борта и направляющие столов
    public class Line: Shape {
        public MyVector2D r0;
        public MyVector2D r1;
        /// <summary>
        /// The squared length of the segment.
        /// </summary>
        public float l2;
        /// <summary>
        /// A unit normal of r0 - r1. Its side depends on the order of the endpoints.
        /// </summary>
        public MyVector2D n;

        public Line(float _x1, float _y1, float _x2, float _y2, CollisionType _collType) : base ("Line") {
            this.collType2 = _collType;
            this.r0 = new MyVector2D(_x1, _y1);
            this.r1 = new MyVector2D(_x2, _y2);
            MyVector2D dr = this.r0.minus(this.r1);
            this.l2 = (float)dr.dot(dr);
            this.n = dr.leftHandNormal().normalizeEquals();
        }
    }


    // Зависимый класс для расчета движения шаров
    public class PhysBall: Shape {

        /// <summary>
        /// The decay rate in v(t) = v0 * exp(-b * (t - t0)).
        /// </summary>
        public const float b = 0.55f; // Величина замедления шаров
        /// <summary>
        /// Speed below which a ball counts as stopped. It sets stopTime.
        /// </summary>
        public const float minVel = 10; // Минимальная скорость шаров

        public float radius = 0; // Радиус шара
        /// <summary>
        /// Scratch result of calcPosition. It is not the ball's resting position, which is r0.
        /// </summary>
        public MyVector2D r;
        public MyVector2D r0;
        public MyVector2D v0; // Вектор начальной скорости шара (по умолчанию (0,0));
        /// <summary>
        /// Time at which r0 and v0 hold. All motion formulas take their time relative to t0.
        /// </summary>
        public float t0; // Линия времени по которой происходит расчёт


        public float stopTime; // Время остановки шара
        public int id;
        public MyVector2D spin2;
        public CollisionPoint nearCp;

        /// <summary>
        /// v0/b scaled by -exp(b * t0). Together with r1 = r0 + v0/b, this gives the position as r1
        /// + v1 * exp(-b * t).
        /// </summary>
        public MyVector2D v1;
        public MyVector2D r1;

        public PhysBall(int _id, float _radius) : base ("Ball") {
            this.id = _id;
            this.radius = _radius;
            this.r = new MyVector2D(0, 0);
            this.r0 = new MyVector2D(0, 0);
            this.v0 = new MyVector2D(0, 0);

            this.spin2 = new MyVector2D(0, 0);
            this.v1 = new MyVector2D(0, 0);
            this.r1 = new MyVector2D(0, 0);
            this.t0 = 0;
            this.stopTime = 0;
            this.nearCp = new CollisionPoint(0);
        }

        public int getNearestBallID() {
            if (this.nearCp.bodyA is PhysBall && ( (PhysBall)this.nearCp.bodyA).id != this.id) {
                return ((PhysBall) this.nearCp.bodyA).id;
            } else if (this.nearCp.bodyB is PhysBall && ((PhysBall)this.nearCp.bodyB).id != this.id)  {
                return ((PhysBall) this.nearCp.bodyB).id;
            }
            return -1;
        }

        // Возвращает Позицию основания Ордината Шара
        public MyVector2D getR0() {
            return this.r0.clone();
        }

        // Возвращает линию времени по которой происходит расчёт
        public float getT0() {
            return this.t0;
        }


        public float getStopTime2() {
            return this.stopTime;
        }

        //Меняется Позиция в Ординат и линия времени T0
        public void setR0V0T0(float _x, float _y, float _vX, float _vY, float _t) {
            //Пересчитаем stopTime
            this.t0 = _t;
            this.r0.setTo(_x, _y);
            this.v0.setTo(_vX, _vY);
            float v = this.v0.magnitude();
            if (v != 0) {
                // Solves |v0| * exp(-b * (t - t0)) = minVel. For example, |v0| = 100 gives ln(0.1)
                // = -2.302585, so stopTime = t0 + 4.186518.
                float count = UsefulFunc.toPrecision(PhysBall.minVel / v, 6);
                count = UsefulFunc.toPrecision(Mathf.Log(count), 6);
                this.stopTime = UsefulFunc.toPrecision(this.t0 - count/ PhysBall.b,6);
            } else {
                this.stopTime = this.t0;
            }
            // A start speed already below minVel would put stopTime before t0. Clamp it so the
            // ball is treated as stopped at once.
            if (UsefulFunc.less(this.stopTime,this.t0,6)) this.stopTime = this.t0;
        }

        // Меняется только линия времени для расчёта
        public void changeT0(float t) {
            this.t0 = t;
        }

        //Меняется только позиция основания Ордината шара
        public void setR0(float _x, float _y) {
            this.r0.setTo(_x, _y);
            this.calcOptData();
        }

        //Меняется только Вектор начальной скорости шара и пересчитывается stopTime
        public void setVelocity(float _vX, float _vY) {
            this.v0.setTo(_vX, _vY);
            float v = this.v0.magnitude();

            if (v != 0) {
                float count = UsefulFunc.toPrecision(PhysBall.minVel / v,6);
                count = UsefulFunc.toPrecision(Mathf.Log(count),6);
                // Uses the current t0, so changeT0 must come before this call when a contact
                // restarts the trajectory.
                this.stopTime = UsefulFunc.toPrecision(this.t0 - count/ PhysBall.b,6);
            } else {
                this.stopTime = this.t0;
            }
            if (UsefulFunc.less(stopTime,t0,6)) stopTime = t0;
            this.calcOptData();
        }

        // Рассчёт дополнительных данных
        private void calcOptData() {

            // Values are rounded to 6 digits throughout, presumably so that every client computes
            // the same results. Keep the order of rounding when editing.
            float f = UsefulFunc.toPrecision(1 / PhysBall.b, 6);

            this.v1.copy(this.v0);
            this.v1.multEquals(f);
            this.r1.copy(this.r0);
            this.r1.plusEquals(this.v1);
            f = UsefulFunc.toPrecision(PhysBall.b*this.t0, 6);
            f = UsefulFunc.toPrecision(Mathf.Exp(f), 6);
            this.v1.multEquals(-f);
        }

        public void setRotation2(MyVector2D _rot) {
            this.spin2.copy(_rot) ;
        }

        /// <summary>
        /// Returns a new vector each call, so callers may change it freely.
        /// </summary>
        public MyVector2D getVelocity(float t) {
            float f = UsefulFunc.toPrecision(-PhysBall.b*(t - this.t0), 6);
            f = UsefulFunc.toPrecision(Mathf.Exp(f), 6);
            return   this.v0.mult(f);
        }

        // Функция вычисления позиции шара в момент времени t
        // В качестве результата переменная r(x, y) класса MyVector2D в котором
        // хранится вычисленная позиция;
        public void calcPosition(float t) {

            this.r.copy(this.v0);
            float f = UsefulFunc.toPrecision(-PhysBall.b*(t - this.t0), 6);
            f = UsefulFunc.toPrecision(Mathf.Exp(f), 6);
            // Distance factor (1 - exp(-b * dt)) / b. With dt = 1 it is (1 - 0.576950) / 0.55 =
            // 0.769182.
            f = UsefulFunc.toPrecision((1-f)/PhysBall.b, 6);
            this.r.multEquals(f);
            this.r.plusEquals(this.r0);
        }

        public void destroy () {
            this.r = null;
            this.r0 = null;
            this.v0 = null;
            this.spin2 = null;
            this.nearCp = null;
        }
    }

    // Точки остановки шаров
    public class Stop: Shape {
        public Stop(): base("Stop") {

        }
    }

}
