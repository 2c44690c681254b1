/*
 * Relays placement events received from the network. The constructor subscribes to GameNetReceive,
 * and onEventCtrlPlace re-dispatches the same event object only while activate(true) is in effect.
 * destroy unsubscribes and drops the receiver, so it must run only once.
 */
using Framework;

namespace Interaction
{
    public class RemotePlaceController : IPlaceController
    {
	    private bool isActive;
        private GameNetReceive netReceive;

        public RemotePlaceController(GameNetReceive _netReceive)
        {
            netReceive = _netReceive;
            netReceive.addEventListener<EventCtrlPlace>(onEventCtrlPlace);
        }

        private void onEventCtrlPlace(EventCtrlPlace _e)
        {
            if (!isActive) return;

            dispatchEvent(_e);
        }

        public override void activate(bool _b)
        {
            isActive = _b;
        }

        public override void startPlace()
        {
        }

        public override void startPlaceAllField()
        {
        }

        public override void destroy()
        {
	        netReceive.removeEventListener<EventCtrlPlace>(onEventCtrlPlace);
	        netReceive = null;
        }
    }
}
