/*
 * Declares IController, an abstract EventDispatcher whose subclasses must implement activation,
 * ball placement, pocket selection, cue attachment and the capability setters. It also declares
 * EventCtrlCueChangeParams, a mutable holder of aim values that clear() resets field by field so
 * one instance can be reused.
 */
using Framework;

namespace Interaction
{
    public class EventCtrlCueChangeParams
    {
        public float dx;
        public float dy;
        public float angle;
        public float force;
        public int id;
	    public bool dragged;

        public EventCtrlCueChangeParams()
        {
        }

        public void clear()
        {
            dx = 0;
            dy = 0;
            angle = 0;
            force = 0;
            id = 0;
            dragged = false;
        }
    }

    public abstract class IController: EventDispatcher
    {
        private string userTablePos;

        public abstract void activate(bool b);
        public abstract bool isActive();
        public abstract void startOut();
        public abstract void startPlace();
        public abstract void startPlaceAllField();
        public abstract void selectPocket();
        public abstract void attachCue(int _ballId, bool _dragOn, bool _pocketSelect);
        public abstract void destroy();
        public abstract void setSpinCapability(int _cueSpin);
        public abstract void setSuperSpin();

        public IController(string _userTablePos)
        {
            userTablePos = _userTablePos;
        }

        /// <summary>
        /// True only when the stored position equals "left" exactly (ordinal, case-sensitive); any
        /// other value, including null, gives false.
        /// </summary>
        public bool userSitLeft2()
        {
            return (userTablePos == "left");
        }

        /// <summary>
        /// These capability and help hooks do nothing by default, so a subclass overrides only the
        /// ones it uses.
        /// </summary>
        public virtual void setForceCapability(int _cueForce)
        {
        }

        public virtual void setSuperHelp()
        {
        }

        public virtual void setLargeHelp()
        {
        }

        public virtual void setTimeHelp()
        {
        }
    }
}
