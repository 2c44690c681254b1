/*
 * One predicted event: a time t, the two shapes involved, a normal n, and isStatic, which the
 * agents set for line and dot contacts. copy copies n's values into this point's own vector and
 * assigns the other fields.
 */
using Shared;

namespace Phys
{
    public class CollisionPoint
    {
        public MyVector2D n; // normal
        public float t;
        public bool isStatic;
        public Shape bodyA; // ball
        public Shape bodyB;

        public CollisionPoint(float _t)
        {
            t = UsefulFunc.toPrecision(_t, 6);
            n = new MyVector2D(0, 0);
        }

        public void copy(CollisionPoint _cp)
        {
            n.copy(_cp.n);
            t = _cp.t;
            isStatic = _cp.isStatic;
            bodyA = _cp.bodyA;
            bodyB = _cp.bodyB;
        }
    }
}
