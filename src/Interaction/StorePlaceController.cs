/*
 * Placement controller whose every method is empty: it never dispatches EventCtrlPlace, so
 * placement requests made through it have no effect.
 */
using Bill.Game;
using Framework;
using Phys;
using Shared;

namespace Interaction
{
    public class StorePlaceController : IPlaceController
    {
        public StorePlaceController()
        {
        }

        public override void activate(bool _b)
        {
        }

        public override void startPlace()
        {
        }

        public override void startPlaceAllField()
        {
        }

        public override void destroy()
        {
        }
    }
}
