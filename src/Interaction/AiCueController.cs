/*
 * Drives the AI player's cue. attachCue starts AiVisibleMove, which sways the angle at random
 * until resultRotation and resultForce deliver the computed shot. It then animates to those values
 * and fires EventCtrlAnimShoot, and AiCueController relays every rotate, force and shoot event
 * from it. The class also holds the AI tuning values and force range. AiVisibleMove starts the
 * force animation only after the final rotation has finished and a nonzero final force is known.
 */
using System;
using UnityEngine;
using Framework;
using Framework.Tweener;
using Phys;
using Interface;


namespace Interaction {
    public class AiCueController : ICueController {
        
        private AiVisibleMove aiVis;

        private float dAng;
        private int complex;
        private int[] forceSuccessUse;
        private int[] forceFoulUse;
        private float force0 = 1700f;
        private int cueForceCap = 0;

        public AiCueController(float _dAng, int _complex, int[] _forceSuccessUse, int[] _forceFoulUse){
            dAng = _dAng;
            complex = _complex;
            forceSuccessUse = _forceSuccessUse;
            forceFoulUse = _forceFoulUse;
            aiVis = new AiVisibleMove();
            aiVis.addEventListener<EventCtrlRotate>(onCtrlRotate);
            aiVis.addEventListener<EventCtrlForce>(onCtrlForce);
            aiVis.addEventListener<EventCtrlAnimShoot>(onCtrlShoot);
        }

        /// <summary>
        /// Unsubscribes before destroying aiVis; aiVis is null afterwards, so no other method may
        /// be called after this.
        /// </summary>
        public override void destroy() {
            aiVis.removeEventListener<EventCtrlRotate>(onCtrlRotate);
            aiVis.removeEventListener<EventCtrlForce>(onCtrlForce);
            aiVis.removeEventListener<EventCtrlAnimShoot>(onCtrlShoot);
            aiVis.destroy();
            aiVis = null;
        }

        public override void activate(bool b){
            
        }

        /// <summary>
        /// Resets angle and force to 0 for listeners before starting the idle sway, which continues
        /// until resultRotation is called.
        /// </summary>
        public override void attachCue(int _ballId) {
            dispatchEvent(new EventCtrlStartAi());
            dispatchEvent(new EventCtrlRotate(0));
            dispatchEvent(new EventCtrlForce(0));
            aiVis.startAnim();
        }

        /// <summary>
        /// Hands the final angle to aiVis, which stops the sway and turns the cue to it.
        /// </summary>
        public void resultRotation(float _rotation) {
            aiVis.setFinRotation(_rotation);
        }

        /// <summary>
        /// The shot fires only once both this and resultRotation have been called; with a nonzero
        /// force the order of the two calls does not matter.
        /// </summary>
        public void resultForce(float _force) {
            aiVis.setFinForce(_force);
        }

        private void onCtrlRotate(EventCtrlRotate _e){
            dispatchEvent(_e);
        }
        
        private void onCtrlForce(EventCtrlForce _e){
            dispatchEvent(_e);
        }

        private void onCtrlShoot(EventCtrlAnimShoot _e){
            dispatchEvent(_e);
        }

        public int getAiComplex(){
            return complex;
        }
        
        public float takeDang(){
            return dAng;
        }
        
        public int[] getForceSuccessUse(){
            return forceSuccessUse;
        }

        public int[] getForceFoulUse(){
            return forceFoulUse;
        }
        
        public override void setForceCapability (int _cueForceCap) {
            cueForceCap = _cueForceCap;
        }

        public float takeMinForce () {
            return 0.1f;
        } 

        public float takeMaxForce () {
            // With cueForceCap 0 this is 1700; with 5 it is 1700 * 1.5 = 2550, each step adding
            // 10%.
            return force0 * (1f + cueForceCap / 10f);
        }
    }

     // for vis move
        public class AiVisibleMove : EventDispatcher {
            private System.Random rand = new System.Random();
            
            private float nextTime;
            private float currAng = 0;
            private float finAng = 0;
            private float finForce = 0;
            
            private bool rotationComplete = false;
            /// <summary>
            /// Set once a final angle or force arrives; it stops new sway steps and is cleared only
            /// when the shot animation completes.
            /// </summary>
            private bool finMovement = false;

            public void destroy() {
                Framework.Tweener.Tweener.removeTween(onRotate);
                Framework.Tweener.Tweener.removeTween(onChangeForce);
                FW.removeCmdListener<CmdNUnityUpdate>(onUpdate);
            }

            public void startAnim() {
                // The first random swing comes 3 seconds after the cue is attached.
                nextTime = FW.getTimeSecs() + 3.0f;
                currAng = 0;
                FW.addCmdListener<CmdNUnityUpdate>(onUpdate);
            }

            private void onUpdate(CmdNUnityUpdate _cmd) {
                if (finMovement) {
                    return;
                }
                float t0 = FW.getTimeSecs();
                if (t0 > nextTime) {
                    // Picks a whole number from 15 to 59; odd values become negative, so 37 turns
                    // into -37 while 20 stays 20.
                    float ang =  rand.Next(45) + 15;
                    if (ang % 2 == 1) {
                        ang = -ang;
                    }
                    // Swings run at 50 per second: a swing of 37 takes 0.74 s.
                    float time = Mathf.Abs(ang / 50.0f);
                    FW.dispatchCmd(Test.CmdTestText.init("AiVisibleMove " + currAng.ToString() 
                             + " " + (currAng + ang).ToString(), -1));

                    Framework.Tweener.Tweener.addTween(new TweenParams(currAng, currAng + ang, time, Transition.Type.LINEAR,
                        onRotate, null, null, null));

                    // Waits 2 s after the swing ends before starting the next one.
                    nextTime = t0 + 2.0f + time;
                }
            }

            private void onRotate(float _val, object _notused = null) {
                currAng = _val;
                dispatchEvent(new EventCtrlRotate(currAng));
            }

            public void setFinRotation(float _finAng) {
                finMovement = true;
                finAng = _finAng;
                FW.removeCmdListener<CmdNUnityUpdate>(onUpdate);
                // Shifts the target by whole turns to the equivalent closest to currAng, so the
                // cue takes the short way: from 30 towards 350 the target becomes -10.
                while (Mathf.Abs(_finAng + 360 - currAng) < Mathf.Abs(_finAng - currAng)) {
                    _finAng += 360;
                }
                while (Mathf.Abs(_finAng - 360 - currAng) < Mathf.Abs(_finAng - currAng)) {
                    _finAng -= 360;
                }
                // The finAng field keeps the unshifted value, which onCompleteForce sends as the
                // final angle.
                Framework.Tweener.Tweener.addTween(new TweenParams(currAng, _finAng, 0.8f, Transition.Type.LINEAR,
                    onRotate, null, onCompleteRotate, null));
            }

            public void setFinForce(float _finForce) {
                finMovement = true;
                finForce = _finForce;
                if (rotationComplete) {
                    showFinForce();
                }
            }

            /// <summary>
            /// A zero finForce means no force has arrived yet; setFinForce then starts the force
            /// animation itself.
            /// </summary>
            private void onCompleteRotate(object _notused = null) {
                rotationComplete = true;
                if (finForce != 0) {
                    showFinForce();
                }
            }

            private void showFinForce() {
                Framework.Tweener.Tweener.addTween(new TweenParams(0, finForce, 1.2f, Transition.Type.LINEAR,
                    onChangeForce, null, onCompleteForce, null));
            }

            private void onChangeForce(float _currForce, object _notused = null) {
                dispatchEvent(new EventCtrlForce(_currForce));
            }

            /// <summary>
            /// Sends the exact final values before the shoot event so listeners hold them when the
            /// shot is built, then resets the state for the next turn.
            /// </summary>
            private void onCompleteForce(object _notused = null) {
                dispatchEvent(new EventCtrlRotate(finAng));
                dispatchEvent(new EventCtrlForce(finForce));
                dispatchEvent(new EventCtrlAnimShoot());
                finAng = 0;
                finForce = 0;
                rotationComplete = false;
                finMovement = false;
            }
        }
}
