/*
 * Replays a remote player's cue on screen from GameNetReceive events. While active, rotate and
 * force updates are eased over 0.5 s. A shot event eases to its final angle and force and then
 * emits EventCtrlAnimShoot. currAng and currForce hold the displayed values, so each tween starts
 * from where the cue is.
 */
using System;
using UnityEngine;
using Framework;
using Framework.Tweener;

namespace Interaction {
    public class RemoteCueController : ICueController {
        private GameNetReceive netReceive;
        /// <summary>
        /// Set through activate, which BaseController calls with true in attachCue and with false
        /// after the shot.
        /// </summary>
        private bool isActive = false;
        private float currForce = 0;
        private float currAng = 0;

        private float shotForce = 0;
        private float shotAng;        

        private bool visPredict;

        public RemoteCueController(GameNetReceive _netReceive, bool _visPredict){
            netReceive = _netReceive;
            netReceive.addEventListener<EventCtrlForce>(onEventCtrlForce);
            netReceive.addEventListener<EventCtrlRotate>(onEventCtrlRotate);
            netReceive.addEventListener<EventCtrlShoot>(onEventCtrlShoot);

            visPredict = _visPredict;
        }

        private void onEventCtrlForce(EventCtrlForce _ev) {
            // Updates before activation are dropped, but a shot event is handled regardless.
            if (!isActive) {
                return;
            }
            Framework.Tweener.Tweener.addTween(new TweenParams(currForce, _ev.force, 0.5f, Transition.Type.LINEAR, onUpdateForce, null, null, null));
        }

        private void onEventCtrlRotate(EventCtrlRotate _ev) {
            if (!isActive) {
                return;
            }
            Framework.Tweener.Tweener.addTween(new TweenParams(currAng, _ev.ang, 0.5f, Transition.Type.LINEAR, onUpdateRotate, null, null, null));
        }

        private void onEventCtrlShoot(EventCtrlShoot _ev) {
            shotForce = _ev.force;
            shotAng = _ev.angle;
            // The angle tween is 0.1 s shorter, so rotation settles before the force tween
            // completes and triggers the shot.
            Framework.Tweener.Tweener.addTween(new TweenParams(currAng, shotAng, 0.4f, Transition.Type.LINEAR, onUpdateRotate, null, null, null));
            Framework.Tweener.Tweener.addTween(new TweenParams(currForce, shotForce, 0.5f, Transition.Type.LINEAR, onUpdateForce, null, onCompleteForce, null));
        }

        private void onUpdateRotate(float _val, object _params = null) {
            currAng = _val;
            dispatchEvent(new EventCtrlRotate(currAng));
        }

        private void onUpdateForce(float _val, object _params = null) {
            currForce = _val;
            dispatchEvent(new EventCtrlForce( currForce));
        }

        private void onCompleteForce(object _params = null) {
            // Stops any update tweens still running from earlier network events so they cannot
            // move the cue after the exact final values are sent.
            Framework.Tweener.Tweener.removeTween(onUpdateForce);
            Framework.Tweener.Tweener.removeTween(onUpdateRotate);
            dispatchEvent(new EventCtrlRotate(shotAng));
            dispatchEvent(new EventCtrlForce(shotForce));
            dispatchEvent(new EventCtrlAnimShoot());
        }
        public override void activate (bool _b) {
            isActive = _b;
        }

        /// <summary>
        /// Starts each turn from angle 0 and force 0; with visPredict it also requests prediction
        /// with isStart true.
        /// </summary>
        public override void attachCue (int _ballId) {
            currForce = 0;
            currAng = 0;
            dispatchEvent(new EventCtrlRotate(currAng));
            dispatchEvent(new EventCtrlForce(currForce));
            if (visPredict) {
                dispatchEvent(new EventCtrlStartPredict(true, false, false, false));
            }
        }

        public override void destroy () {
            netReceive.removeEventListener<EventCtrlForce>(onEventCtrlForce);
            netReceive.removeEventListener<EventCtrlRotate>(onEventCtrlRotate);
            netReceive.removeEventListener<EventCtrlShoot>(onEventCtrlShoot);
            netReceive = null;
        }
    }
}
