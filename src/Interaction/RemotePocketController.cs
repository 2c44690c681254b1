/*
 * Relays EventCtrlPocket events from GameNetReceive, subscribed at construction. While active it
 * re-dispatches the received object unchanged; otherwise it drops it. setInteractive does nothing,
 * and destroy unsubscribes and clears the receiver, so a second destroy call would dereference
 * null.
 */
using Bill.Game;
using Framework;

namespace Interaction
{
    public class RemotePocketController : IPocketController
    {
        private GameNetReceive netReceive;
        private bool isActive;

        public RemotePocketController(GameNetReceive _netReceive)
        {
            netReceive = _netReceive;
            netReceive.addEventListener<EventCtrlPocket>(onEventCtrlPocket);
        }

        private void onEventCtrlPocket(EventCtrlPocket _e)
        {
            if (!isActive) return;

            dispatchEvent(_e);
        }

        public override void activate(bool _b)
        {
            isActive = _b;
        }

        public override void setInteractive(bool _b)
        {
        }

        public override void destroy()
        {
	        netReceive.removeEventListener<EventCtrlPocket>(onEventCtrlPocket);
	        netReceive = null;
        }
    }
}
