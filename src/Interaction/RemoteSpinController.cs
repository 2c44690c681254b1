/*
 * Relays spin values received from the network, but only while active. Only dx and dy are taken
 * from the received event: the radius is replaced with this controller's own and needSend is
 * forced to false. A CmdTestText line with dx and the radius is also sent through FW before the
 * re-dispatch.
 */
using Framework;
using Shared;
using Test;	

namespace Interaction
{
    public class RemoteSpinController : BaseSpinController
    {
        private GameNetReceive netReceive;
        private bool isActive;

        public RemoteSpinController(GameNetReceive _netReceive)
        {
            netReceive = _netReceive;
            netReceive.addEventListener<EventCtrlSpin>(onEventCtrlSpin);
        }

        private void onEventCtrlSpin(EventCtrlSpin _e)
        {
            if (!isActive) return;

            FW.dispatchCmd(CmdTestText.init("disp_spin:_dx:_" + _e.dx.ToString() + "_rad:_" + radius.ToString(), -1));

            dispatchEvent(new EventCtrlSpin(_e.dx, _e.dy, radius, false));
        }

        public override void activate(bool _b)
        {
            isActive = _b;
        }

        public override void destroy()
        {
	        netReceive.removeEventListener<EventCtrlSpin>(onEventCtrlSpin);
	        netReceive = null;
        }
    }
}
