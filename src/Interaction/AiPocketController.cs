/*
 * Pocket-choice controllers derive from IPocketController, an EventDispatcher with activate,
 * setInteractive and destroy. The AI variant does nothing on activate or destroy.
 * setInteractive(true) dispatches EventCtrlStartPocketAi, and setTargetPocket turns the pocket id
 * it is given into an EventCtrlPocket.
 */
using Framework;

namespace Interaction
{
    public class AiPocketController : IPocketController
    {
        public AiPocketController()
        {
        }

        public override void activate(bool _b)
        {

        }

        public override void setInteractive(bool _b)
        {
            // Only true dispatches; false has no effect.
            if (_b)
            {
                dispatchEvent(new EventCtrlStartPocketAi());
            }
        }

        public void setTargetPocket(string _pocketId)
        {
            dispatchEvent(new EventCtrlPocket(_pocketId));
        }

        public override void destroy()
        {

        }
    }

    /// <summary>
    /// Carries a pocket id string; UserPocketController builds these as "p" plus a one-based index.
    /// </summary>
    public class EventCtrlPocket
    {
        public string pocketId;

        public EventCtrlPocket(string _pocketId)
        {
            pocketId = _pocketId;
        }
    }

    public class EventCtrlStartPocketAi
    {
        public EventCtrlStartPocketAi()
        {
        }
    }

    public abstract class IPocketController : EventDispatcher
    {
        public abstract void activate(bool _b);
        public abstract void setInteractive(bool _b);
        public abstract void destroy();

        protected IPocketController()
        {
        }
    }
}
