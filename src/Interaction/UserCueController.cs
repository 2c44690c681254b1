/*
 * Turns user cue commands from FW into cue events. The constructor subscribes to angle,
 * angle-delta, tension and hit commands, and destroy unsubscribes the same four. Each handler is
 * ignored unless activate(true) is in effect, while attachCue is not gated and always resets the
 * aim.
 */
using Bill.Game;
using Framework;
using Shared;

namespace Interaction
{
    public class UserCueController : ICueController
    {
        private bool isActive;
        private int cueForceCap;
        private float ang;
        private float force0 = 1700.0f;

        public UserCueController()
        {
            FW.addCmdListener<CmdCueAngleSetReq>(onCueRotate);
            FW.addCmdListener<CmdCueDeltaAngleReq>(onCueRotateDelta);
            FW.addCmdListener<CmdNCueTensionSetReq>(onCueTensionSet);
            FW.addCmdListener<CmdNCueHitRq>(onCueHitReq);
        }

        public override void destroy()
        {
            FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate);
            FW.removeCmdListener<CmdCueDeltaAngleReq>(onCueRotateDelta);
            FW.removeCmdListener<CmdNCueTensionSetReq>(onCueTensionSet);
            FW.removeCmdListener<CmdNCueHitRq>(onCueHitReq);
        }

        public override void activate(bool b)
        {
            isActive = b;
        }

        /// <summary>
        /// Resets angle and force to zero and starts the prediction, whatever isActive holds.
        /// </summary>
        public override void attachCue(int _ballId)
        {
            ang = 0;
            dispatchEvent(new EventCtrlRotate(ang));
            dispatchEvent(new EventCtrlForce(0));

            dispatchEvent(new EventCtrlStartPredict(true, false, false, false));
        }

        private void onCueRotate(CmdCueAngleSetReq _ev)
        {
            if (!isActive) return;

            // Radians to degrees, since 57.29578 is 180/π; for example, 0.5 rad becomes about
            // 28.65°.
            ang = _ev.getAngleRad() * 57.29578f;

            dispatchEvent(new EventCtrlRotate(ang));
        }

        private void onCueRotateDelta(CmdCueDeltaAngleReq _ev)
        {
            if (!isActive) return;

            // Deltas accumulate without wrapping, so ang can leave any 0–360 range; a delta of 0.1
            // rad adds about 5.73°.
            ang += _ev.getDeltaAngleRad() * 57.29578f;

            dispatchEvent(new EventCtrlRotate(ang));
        }

        private void onCueTensionSet(CmdNCueTensionSetReq _e)
        {
            if (!isActive) return;

            // Force is tension × 1700 × (1 + cap/10). For example, tension 0.5 with cap 3 gives
            // 0.5·1700·1.3 = 1105, and cap 0 leaves the base of 1700 per unit of tension.
            float f = _e.getTensionVal() * force0 * (1.0f + cueForceCap / 10.0f);
            dispatchEvent(new EventCtrlForce(f));
        }

        private void onCueHitReq(CmdNCueHitRq _e)
        {
            if (!isActive) return;

            dispatchEvent(new EventCtrlAnimShoot());
        }

        public override void setForceCapability(int _cueForceCap)
        {
            cueForceCap = _cueForceCap;
        }
    }
}
