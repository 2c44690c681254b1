/*
 * TourInstance hands out the shared MyTour as ITour, and ITourClient is a base class with an empty
 * callback for receivers to override.
 */
using Framework.misc;
using com.renvoto.gameplus;

namespace Bill.Game.Tour
{
    public class TourInstance
    {
        public static ITour get()
        {
            return Bill.Game.Tour.impl.MyTour.get();
        }
    }

    public class ITourClient
    {
        public virtual void onTopsLoaded(ITourTop current, ITourTop prev)
        {
        }
    }
}
