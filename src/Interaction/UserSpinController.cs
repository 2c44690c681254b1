/*
 * User spin control built on BaseSpinController. While active, each spin-change command adds its
 * deltas to dr and limits dr with clampMax(radius). The result is dispatched with needSend set
 * when the touch ends.
 */
using Bill.Ui;
using Framework;
using Shared;

namespace Interaction
{
    public class UserSpinController : BaseSpinController
    {
        private bool isActive;

        public UserSpinController()
        {
            FW.addCmdListener<CmdNSpinChangeReq>(onSpinAdjusted);
        }

        public override void destroy()
        {
            FW.removeCmdListener<CmdNSpinChangeReq>(onSpinAdjusted);
        }

        public override void activate(bool _b)
        {
            isActive = _b;
        }

        private void onSpinAdjusted(CmdNSpinChangeReq _ev)
        {
            if (!isActive) return;

            dr.x += _ev.getDeltaX();
            dr.y += _ev.getDeltaY();
            dr.clampMax(radius);

            dispatchEvent(new EventCtrlSpin(dr.x, dr.y, radius, _ev.isTouchEnd()));
        }
    }
}
