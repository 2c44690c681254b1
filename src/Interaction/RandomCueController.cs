/*
 * Fires a random shot at once when attachCue is called on an active controller, with no animation
 * in between.
 */
using System;
using UnityEngine;

namespace Interaction {
    public class RandomCueController : ICueController {
        private bool bActive = false;
        private System.Random rand;

        public RandomCueController(System.Random _rand){
            rand = _rand;
        }
        public override void attachCue(int _ballId){
            if (!bActive) {
                return;
            }
            // Angle is 0..359 times √2, about 0 to 507.7.
            float ang = rand.Next(360) * Mathf.Sqrt(2);
            dispatchEvent(new EventCtrlRotate(ang));
            // Force is 1800..1899 times √2, about 2545.6 to 2685.6.
            float force = (rand.Next(100) + 1800) * Mathf.Sqrt(2);
            dispatchEvent(new EventCtrlForce(force));
            // BaseController builds and sends the shot within its own attachCue call.
            dispatchEvent(new EventCtrlAnimShoot());
        }
        
        public override void activate(bool b){
            bActive = b;
        }
        
        public override void destroy () {}
    }
}
