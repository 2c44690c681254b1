/*
 * Predicts when a moving ball next meets a line segment, a dot or another ball, and records the
 * earliest such time in a shared CollisionPoint. Each method solves for a time and rejects it if
 * it is later than resCp.t. A time earlier than _oldt is tested against the situation at _oldt
 * instead. Only then is resCp overwritten, so running the agents one after another on one point
 * keeps the minimum. All of them use four static scratch vectors, which every call overwrites, so
 * calls must not overlap.
 */
using Shared;

namespace Phys
{
    public class CollisionAgents
    {
        /// <summary>
        /// Ball against a line segment. It rejects a ball whose stopTime is −10000, a ball not
        /// moving against the normal, and one whose centre is already more than a radius behind the
        /// line. It also rejects a ball whose stop position is still more than a radius in front of
        /// the line.
        /// </summary>
        static public void ballLineCollision(PhysBall b1, Line l2, CollisionPoint resCp, float _oldt)
        {
            if (b1.stopTime == -10000.0f) return;

            float tcol;
            float t = -10000.0f;

            float dv_n = b1.v0.dot(l2.n);
            if (!UsefulFunc.less(dv_n, 0, 6)) return;

            float dr0_n = 0;

            vec2.copy(b1.r0);
            vec2.minusEquals(l2.r0);
            dr0_n = vec2.dot(l2.n);

            if (UsefulFunc.greater(-b1.radius, dr0_n, 6)) return;

            // calcPosition writes the stop position into b1.r, which the next lines read; b1.r
            // keeps that value afterwards.
            b1.calcPosition(b1.stopTime);

            vec.copy(b1.r);
            vec.minusEquals(l2.r0);
            float dr_n = vec.dot(l2.n);

            if (UsefulFunc.greater(dr_n, b1.radius, 6)) return;

            vec.copy(b1.r0);
            vec.minusEquals(l2.r0);
            float dr0_n1 = vec.dot(l2.n);

            // не знаем, будет ли пересечение. надо проверить
            float dtplus = UsefulFunc.toPrecision((b1.radius - dr0_n1) / dv_n, 6);
            // dtplus is the straight-line time for the centre to come within one radius of the
            // line. The point reached at that time, relative to r0, must project onto r1 − r0
            // between 0 and l2.l2, or the line is skipped.
            vec2.copy(b1.v0);
            vec2.multEquals(dtplus);
            vec2.plusEquals(vec);

            vec.copy(l2.r1);
            vec.minusEquals(l2.r0);

            float ttt = vec2.dot(vec);

            if (!UsefulFunc.greaterEq(ttt, 0, 6) || !UsefulFunc.lessEq(ttt, l2.l2, 6)) return;

            // считаем tcol
            tcol = UsefulFunc.toPrecision((b1.radius - dr0_n1) * 0.55f, 6);
            tcol = UsefulFunc.toPrecision(tcol / dv_n, 6);

            // Worked example with radius 10, start distance 30 and dv_n −100: tcol = (10 −
            // 30)·0.55/−100 = 0.11, so v2 = 0.89. Then ln 0.89 ≈ −0.1165, and /0.55 ≈ −0.2119, so
            // t ≈ t0 + 0.2119. If v2 is not positive the logarithm has no result and the method
            // returns.
            float v2 = UsefulFunc.toPrecision(1 - tcol, 6);
            if (!UsefulFunc.greater(v2, 0, 6)) return;

            t = UsefulFunc.toPrecision(UnityEngine.Mathf.Log(v2), 6);
            t = UsefulFunc.toPrecision(t / 0.55f, 6);
            t = UsefulFunc.toPrecision(-t + b1.getT0(), 6);

            if (t > resCp.t) return;

            // A time before _oldt is kept only if the ball's initial centre already projects onto
            // the segment. In that case the contact is moved to _oldt; otherwise it is dropped.
            if (!UsefulFunc.greaterEq(t, _oldt, 6))
            {
                vec2.copy(b1.r0);
                vec2.minusEquals(l2.r0);

                vec.copy(l2.r1);
                vec.minusEquals(l2.r0);
                float pr2 = vec2.dot(vec);
                if (UsefulFunc.greaterEq(pr2, 0, 6) && UsefulFunc.lessEq(pr2, l2.l2, 6))
                    t = _oldt;
                else
                    return;
            }

            // Line contacts are marked static and carry the line normal; the ball-ball and dot
            // cases leave n untouched.
            resCp.bodyA = b1;
            resCp.bodyB = l2;
            resCp.isStatic = true;
            resCp.t = t;
            resCp.n = l2.n;
        }

        static private MyVector2D vec = new MyVector2D(0, 0);
        static private MyVector2D vec2 = new MyVector2D(0, 0);
        static private MyVector2D dv = new MyVector2D(0, 0);
        static private MyVector2D dr = new MyVector2D(0, 0);

        /// <summary>
        /// Ball against ball, using r1 and v1 of both; it is skipped only when both balls have
        /// stopTime −10000. With relative position dr and velocity dv, it solves a·s² + 2b·s + c =
        /// 0 for a centre distance of 2·b1.radius, with b1's radius used for both balls. It takes s
        /// = (−b + √(b² − ac))/a and converts it with t = −ln(s)/0.55.
        /// </summary>
        static public void ballBallCollision2(PhysBall b1, PhysBall b2, CollisionPoint resCp, float _oldt)
        {
            if (b1.stopTime == -10000.0f && b2.stopTime == -10000.0f) return;

            dr.copy(b1.r1);
            dr.minusEquals(b2.r1);

            dv.copy(b1.v1);
            dv.minusEquals(b2.v1);

            float a = dv.dot(dv);
            float b = dr.dot(dv);
            float c = dr.dot(dr) - UsefulFunc.toPrecision(4.0f * b1.radius * b1.radius, 6);

            float v = UsefulFunc.toPrecision(b * b - a * c, 6);

            float r;
            float t = -10000.0f;
            // Example with dr = (40, 0), dv = (−100, 0) and radius 10: a = 10000, b = −4000, c =
            // 1200, v = 4,000,000 and r = 2000. That gives temp = 0.6, ln 0.6 ≈ −0.511 and t ≈
            // 0.929. A v or temp that is not positive leaves t at −10000, and nothing is written.
            if (UsefulFunc.greater(v, 0, 6))
            {
                r = UsefulFunc.toPrecision(UnityEngine.Mathf.Sqrt(v), 6);
                float temp = UsefulFunc.toPrecision((-b + r) / a, 6);

                if (UsefulFunc.greater(temp, 0.0f, 6))
                {
                    r = UsefulFunc.toPrecision(UnityEngine.Mathf.Log(temp), 6);
                    t = - UsefulFunc.toPrecision(r / 0.55f, 6);

                    if (t > resCp.t) return;

                    // A time already past is clamped to _oldt. It is kept only if the balls are
                    // still closing at _oldt and their approach speed along the centre line is at
                    // least 10.
                    if (t < _oldt)
                    {
                        //убедился, что расчитываем коллизию прямо сейчас, считаем коллизию прямо сейчас, пускай будет так сейчас
                        t = _oldt;
                        b1.calcPosition(t);
                        b2.calcPosition(t);
                        MyVector2D ts = b1.r.minus(b2.r);
                        MyVector2D v1s = b1.getVelocity(t);

                        //если шары уже летят друг от друга, то коллизия не нужна
                        MyVector2D v2s = b2.getVelocity(t);
                        MyVector2D dvs = v1s.minus(v2s);
                        if (dvs.dot(ts) > 0.0f)
                        {
                            return;
                        }

                        //если коллизия будет слабой, то нафиг она нужна
                        ts.normalizeEquals();
                        if (dvs.dot(ts) > -10.0f)
                        {
                            return;
                        }
                    }
                }
            }

            if (t != -10000.0f)
            {
                resCp.bodyA = b1;
                resCp.bodyB = b2;
                resCp.isStatic = false;
                resCp.t = t;
            }
        }
        
        /// <summary>
        /// Ball against a fixed dot: the same quadratic as the ball-ball case, but only b1 moves
        /// and the contact distance is one radius. A past time is clamped to _oldt and dropped if
        /// the ball is moving away from the dot or its squared speed is under 100, that is, a speed
        /// below 10.
        /// </summary>
        static public void ballDotCollision(PhysBall b1, Dot d2, CollisionPoint resCp, float _oldt)
        {
            if (b1.stopTime == -10000.0f) return;

            dr.copy(b1.r1);
            dr.minusEquals(d2.r0);

            dv.copy(b1.v1);
            
            float a = dv.dot(dv);
            float b = dr.dot(dv);
            float c = dr.dot(dr) - UsefulFunc.toPrecision(b1.radius * b1.radius, 6);

            float v = UsefulFunc.toPrecision(b * b - a * c, 6);

            float r;
            float t = -10000.0f;
            if (UsefulFunc.greater(v, 0, 6))
            {
                r = UsefulFunc.toPrecision(UnityEngine.Mathf.Sqrt(v), 6);
                float temp = UsefulFunc.toPrecision((-b + r) / a, 6);

                if (UsefulFunc.greater(temp, 0.0f, 6))
                {
                    r = UsefulFunc.toPrecision(UnityEngine.Mathf.Log(temp), 6);
                    t = - UsefulFunc.toPrecision(r / 0.55f, 6);

                    if (t > resCp.t) return;

                    if (t < _oldt)
                    {
                        //убедился, что расчитываем коллизию прямо сейчас, считаем коллизию прямо сейчас, пускай будет так сейчас
                        t = _oldt;
                        b1.calcPosition(t);
                        MyVector2D ts = b1.r.minus(d2.r0);
                        MyVector2D v1s = b1.getVelocity(t);

                        //если шары уже летят друг от друга, то коллизия не нужна
                        if (UsefulFunc.greater(v1s.dot(ts), 0, 6)) return;
                        if (UsefulFunc.less(v1s.dot(v1s), 100, 6)) return;
                    }
                }
            }

            if (t != -10000.0f)
            {
                resCp.bodyA = b1;
                resCp.bodyB = d2;
                resCp.isStatic = true;
                resCp.t = t;
            }
        }
    }
}
