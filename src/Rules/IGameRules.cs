/*
 * Abstract base for rule sets: an event dispatcher with priority that stores the user's table side
 * and declares the lifecycle hooks every rules class must implement. finalizeMove, setBallType and
 * doWin are virtual and do nothing unless overridden.
 */
using Interaction;
using Framework;
using Phys;
using UnityEngine;

namespace Rules
{
    public abstract class IGameRules : EventDispatcherPriority
    {
        protected string userTablePos;

        public abstract void setRulesActive(bool _b);
        public abstract void setFoulAfterShoot(bool _b);
        public abstract void startGame_rules();
        public abstract void startMove_rules();
        public abstract void rollBack();
        public abstract void endFirstMoveRules();
        public abstract void replaceCtrl(IController _ctrl);

        public IGameRules(string _userTablePos)
        {
            userTablePos = _userTablePos;
        }

        public bool userSitLeft()
        {
            // Only the exact string "left" counts. Any other value, including null, returns false.
            return userTablePos == "left";
        }

        public abstract void destroy();

        // virtual methods
        public virtual void finalizeMove() {}
        public virtual void setBallType(BallType _ballType) { }
        public virtual void doWin() {}
    }
}
