/*
 * Converts user pocket-selection commands into EventCtrlPocket events while active, mapping the
 * command's zero-based index to a one-based id.
 */
using Bill.Game;
using Framework;

namespace Interaction
{
    public class UserPocketController : IPocketController
    {
        public bool isActive;

        public UserPocketController()
        {
            FW.addCmdListener<CmdNPocketSelectReq>(onPocketSelectReq);
        }

        public override void destroy()
        {
            FW.removeCmdListener<CmdNPocketSelectReq>(onPocketSelectReq);
        }

        public override void activate(bool _b)
        {
            isActive = _b;
        }

        public override void setInteractive(bool _b)
        {
        }

        private void onPocketSelectReq(CmdNPocketSelectReq _ev)
        {
            if (!isActive) return;

            int pId = _ev.getPocketSelected();

            // Index 0 becomes "p1", and index 5 becomes "p6".
            dispatchEvent(new EventCtrlPocket("p" + (pId+1).ToString()));
        }
    }
}
