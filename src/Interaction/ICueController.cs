/*
 * Base for cue controllers: each turns attachCue into rotate, force and shoot events, and
 * setForceCapability is ignored unless a subclass overrides it.
 */
using UnityEngine;
using Framework;

namespace Interaction {
    public abstract class ICueController : EventDispatcher {
        protected float minForce3 = 3;
        public abstract void attachCue(int _ballId);
        public abstract void activate(bool b);
        public abstract void destroy();

        protected ICueController() {
        }
        
        public virtual void setForceCapability(int _cueForce){
        }
    }
}
