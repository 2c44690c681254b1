using System;
using UnityEngine;

namespace Framework.Tweener
{
    /// <summary>
    /// Describes one tween: a value moving from from to to over time seconds after delay.
    /// </summary>
    public class TweenParams
    {
        // from, to, time for "work func"
        public float from;
        public float to;
        public float time;
        // delay before "work func" starts
        public float delay;
        // transition type
        public Transition.Type type;
        // "work func", called each frame
        public Callback updateFunc;

        /// <summary>
        /// Gets the current value each frame; also acts as the tween key, so one callback runs one
        /// tween.
        /// </summary>
        public delegate void Callback(System.Single val, System.Object _params);
        // optional params for "work func" 
        public object updateFuncParams;

        // "finish func", called when progress==1
        public CallbackComplete completeFunc;

        public delegate void CallbackComplete(System.Object _params);
        // optional params for "finish func"
        public object completeFuncParams;

        public TweenParams(float _from, float _to, float _time, Transition.Type _type, Callback _updateFunc, object _updateFuncParams = null, CallbackComplete _completeFunc = null, object _completeFuncParams = null)
        {
            from = _from;
            to = _to;
            time = _time;
            type = _type;
            updateFunc = _updateFunc;
            updateFuncParams = _updateFuncParams;
            completeFunc = _completeFunc;
            completeFuncParams = _completeFuncParams;
        }

        /// <summary>
        /// Returns this so it can be chained after the constructor.
        /// </summary>
        public TweenParams setDelay(float _delay)
        {
            delay = _delay;
            return this;
        }
    }
}
