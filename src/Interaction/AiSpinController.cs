/*
 * AI spin control built on BaseSpinController. activate(true) dispatches EventAiSpinStart with the
 * spin-use array and the current radius. aiResult stores the offset it receives in dr and
 * dispatches it with needSend set to true.
 */
using Ai;
using Framework;

namespace Interaction
{
    public class AiSpinController : BaseSpinController
    {
        private int[] spinUse;

        public AiSpinController(int[] _spinUse)
        {
            spinUse = _spinUse;
        }

        public override void activate(bool _b)
        {
            if (!_b) return;

            dispatchEvent(new EventAiSpinStart(spinUse, radius));
        }

        public void aiResult(float _drx, float _dry)
        {
            dr.setTo(_drx, _dry);

            dispatchEvent(new EventCtrlSpin(dr.x, dr.y, radius, true));
        }

        public Shared.MyVector2D getSpinVector()
        {
            return dr;
        }
    }
}
