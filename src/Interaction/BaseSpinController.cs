/*
 * Shared spin state for the spin controllers: dr holds the spin offset and radius its allowed
 * size. radius starts at 0 and is recomputed by calcSpin whenever setSpinCapability or
 * setSuperSpin runs. Each of those, like zeroSpin, dispatches an EventCtrlSpin with needSend
 * false.
 */
using Framework;
using Shared;

namespace Interaction
{
    public class BaseSpinController : ISpinController
    {
        /// <summary>
        /// Only ever set to true in this class; no member here clears it again.
        /// </summary>
        private bool superSpin;
        private int spinCap;
        protected float radius;
        protected MyVector2D dr = new MyVector2D(0, 0);

        public BaseSpinController()
        {
        }

        public override void activate(bool _b)
        {
        }

        public override void zeroSpin()
        {
            dr.setTo(0, 0);
            dispatchEvent(new EventCtrlSpin(dr.x, dr.y, radius, false));
        }

        public override void setSpinCapability(int _cueSpin)
        {
            spinCap = _cueSpin;

            radius = calcSpin(superSpin, spinCap);

            dispatchEvent(new EventCtrlSpin(dr.x, dr.y, radius, false));
        }

        public override void setSuperSpin()
        {
            superSpin = true;

            radius = calcSpin(superSpin, spinCap);

            dispatchEvent(new EventCtrlSpin(dr.x, dr.y, radius, false));
        }

        /// <summary>
        /// Maps the capability to a radius capped at 1. It computes a = cap/10·0.5, plus 0.5 with
        /// super spin, and returns 0.1 + a·0.9. For example, cap 10 gives 0.55 normally and 1.0
        /// with super spin, and cap 4 with super spin gives 0.73. There is no lower bound, so a
        /// negative cap yields less than 0.1.
        /// </summary>
        private float calcSpin(bool _superSpin, int _spinCap)
        {
            float max = 1;
            float min = 0.1f;
            float a = 0;

            if (_superSpin)
            {
                a = _spinCap / 10.0f * 0.5f + 0.5f;
            }
            else
            {
                a = _spinCap / 10.0f * 0.5f;
            }

            float result = min + a * (max - min);
            if (result > max) result = max;
            return result;
        }

        public override void destroy()
        {
        }
    }

    public class EventCtrlSpin
    {
        public float dx;
        public float dy;
        public float graphRad;
        public bool needSend;

        public EventCtrlSpin(float _dx, float _dy, float _graphRad, bool _needSend)
        {
            dx = _dx;
            dy = _dy;
            graphRad = _graphRad;
            needSend = _needSend;
        }
    }

    public abstract class ISpinController : EventDispatcher
    {
        public abstract void activate(bool _b);
        public abstract void zeroSpin();
        public abstract void setSpinCapability(int _cueSpin);
        public abstract void setSuperSpin();
        public abstract void destroy();

        public ISpinController()
        {
        }
    }
}
