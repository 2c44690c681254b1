/*
 * Runs a single tween. The constructor picks the easing function for the tween's type and stamps
 * Time.time as the start. update is called with the current time. It computes the time elapsed
 * after the delay, clamps it to the duration and passes the eased value to the update callback.
 * When the end is reached, it fires the completion callback and returns 1.
 */
using System;
using UnityEngine;

namespace Framework.Tweener
{
	public class TweenModifier
	{
		private TweenParams tparams;
		private float startTime;
		private Func<float, float, float, float, float> transitionFunc;
		
		public TweenModifier(TweenParams _tparams)
		{
			this.tparams = _tparams;
			// Types without a case fall back to a linear transition.
			switch(_tparams.type)
			{
				case Transition.Type.LINEAR:
					transitionFunc = Transition.easeLinear;
					break;
				case Transition.Type.EASE_IN_SINE:
					transitionFunc = Transition.easeInSine;
					break;
				case Transition.Type.EASE_OUT_SINE:
					transitionFunc = Transition.easeOutSine;
					break;
				case Transition.Type.EASE_OUT_QUAD:
					transitionFunc = Transition.easeOutQuad;
					break;
				case Transition.Type.EASE_OUT_CUBIC:
					transitionFunc = Transition.easeOutCubic;
					break;
				case Transition.Type.EASE_OUT_QUART:
					transitionFunc = Transition.easeOutQuart;
					break;
                case Transition.Type.EASE_IN_BOUNCE:
                    transitionFunc = Transition.easeInBounce;
                    break;
                case Transition.Type.EASE_OUT_BOUNCE:
                    transitionFunc = Transition.easeOutBounce;
                    break;
                case Transition.Type.EASE_IN_BACK:
                    transitionFunc = Transition.easeInBack;
                    break;
                case Transition.Type.EASE_OUT_BACK:
                    transitionFunc = Transition.easeOutBack;
                    break;
                default:
                    transitionFunc = Transition.easeLinear;
                    break;
            }

			startTime=Time.time;
		}
		
		//returns 1 when complete
		public int update(float _t)
		{
			// Example: a tween started at 1.0 with delay 0.5 and time 2, updated at 2.0, gives et
			// 0.5, a quarter of the way through.
			float et = _t - startTime - tparams.delay;
			if (et > tparams.time) et = tparams.time;
			// No callback is called while the delay is still running.
			if (et < 0) return 0;
            
			float val = transitionFunc(et, tparams.from, tparams.to - tparams.from, tparams.time);
			tparams.updateFunc(val, tparams.updateFuncParams);

			// The clamp above lets this exact comparison succeed on the first frame at or past the
			// end, so completion fires on that frame.
			if (et == tparams.time)
			{
				if (tparams.completeFunc!=null) tparams.completeFunc(tparams.completeFuncParams);
				return 1;
			}
			return 0;
		}
	}
}
