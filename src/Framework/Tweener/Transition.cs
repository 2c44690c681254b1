/*
 * Easing curves in (t, b, c, d) form: elapsed time, start value, total change and duration. Each
 * curve reaches b+c at t=d, and every curve except easeInBounce returns b when d is 0. The *Length
 * helpers invert a curve's starting slope: given a start velocity and a duration, they return the
 * change c that makes the curve begin at that velocity. ListToucher uses this to turn a release
 * speed into a scroll distance.
 */
using System;
using UnityEngine;

namespace Framework.Tweener
{
    public class Transition
    {
        /// <summary>
        /// Members start at 1, and TweenModifier maps any value without its own case to linear.
        /// </summary>
        public enum Type : byte {
            LINEAR=1, 
            EASE_IN_SINE, 
            EASE_OUT_SINE, 
            EASE_OUT_QUAD, 
            EASE_OUT_CUBIC, 
            EASE_OUT_QUART, 
            EASE_IN_BOUNCE, 
            EASE_OUT_BOUNCE,
            EASE_IN_BACK,
            EASE_OUT_BACK
        }

        public Transition()
        {
        }

        public static float easeLinear(float t, float b, float c, float d)
        {
            if (d==0) return b;
            return (float)c * t / d + b;
        }
        public static float easeLinearLength(float _vel, float d) {
            return _vel * d;
        }

        public static float easeInSine(float t, float b, float c, float d)
        {
            if (d == 0) return b;
            return -c * ((float)Mathf.Cos(t / d * (Mathf.PI / 2f))) + c + b;
        }
        public static float easeInSineLength(float _vel, float d) {
            return 0;
        }

        public static float easeOutSine(float t, float b, float c, float d)
        {
            if (d==0) return b;
            return c * (float)Mathf.Sin(t / d * (Mathf.PI / 2)) + b;
        }
        public static float easeOutSineLength(float _vel, float d) {
            // Out-sine starts with slope c*π/(2d), so c = 2*vel*d/π; for example, vel 1 and d 0.5
            // give about 0.32.
            return _vel*2/Mathf.PI*d;
        }

        public static float easeOutQuad(float t, float b, float c, float d)
        {
            if (d==0) return b;
            t/=d;
            // Halfway through, t=0.5 gives 0.75 of the change.
            return -c*t*(t-2)+b;
        }
        public static float easeOutQuadLength(float _vel, float d) {
            // Quad, cubic and quart start with slopes 2c/d, 3c/d and 4c/d, hence the divisions by
            // 2, 3 and 4.
            return _vel * d / 2;
        }

        public static float easeOutCubic (float t, float b , float c, float d) {
            if (d==0) return b;
            t=t/d-1;
            return c*((float)t*t*t+1)+b;
        }
        public static float easeOutCubicLength(float _vel, float d) {
            return _vel * d / 3;
        }
                
        public static float easeOutQuart (float t, float b , float c, float d) {
            if (d==0) return b;
            t=t/d-1;
            return -c*((float)t*t*t*t-1)+b;
        }
        public static float easeOutQuartLength(float _vel, float d) {
            return _vel * d / 4;
        }
        
        public static float easeInBounce (float t, float b , float c, float d) {
          // Mirrors the out-bounce in time and value, so when d is 0 it yields b+c rather than b.
          return c - easeOutBounce(  d - t, 0, c, d) + b;
        }

        public static float easeOutBounce(float t, float b, float c, float d)
        {
            if (d==0) return b;
            t /= d;
            // Four parabolas with 7.5625 = 2.75². The first reaches the full change at t=1/2.75,
            // and each later arc dips to 0.75, 0.9375 and then 0.984375 of c before rising back to
            // it.
            if (t < (1f / 2.75f)) 
            {
                return c * (7.5625f * t * t) + b;
            }
            else if (t < (2f / 2.75f)) 
            {
                t -= (1.5f / 2.75f);
                return c * (7.5625f * t * t + 0.75f) + b;
            }
            else if (t < (2.5f / 2.75f)) 
            {
                t -= (2.25f / 2.75f);
                return c * (7.5625f * t * t + 0.9375f) + b;
            }
            else 
            {
                t -= (2.625f / 2.75f);
                return c * (7.5625f * t * t + 0.984375f) + b;
            }
        }

        public static float easeInBack(float t, float b, float c, float d)
        {
            if (d == 0) return b;
            t /= d;
            float s = 1.70158f;
            // s sets the overshoot, so the value first dips below b before heading to b+c.
            return c * t * t * ((s + 1) * t - s) + b;
        }

        public static float easeOutBack (float t, float b , float c, float d){
		    if (d==0) return b;
		    t=t/d - 1;
		    float s=1.70158f;
            // The value passes beyond b+c and settles back on it at t=d.
            return c*(t*t*((s+1)*t + s) + 1) + b;
        }
    }
}
