/*
 * Concrete misc client with empty background and foreground hooks; service fetches the misc
 * interface from Gameplus on each access.
 */
using com.renvoto.baselib.misc;

using com.renvoto.gameplus.social;



namespace com.renvoto.gameplus
{
public class GpMiscClient : com.renvoto.gameplus._GpMiscClient
{
    public GpMiscClient() {}


    public IGpMisc service
    {
        get { return global::Gameplus.getMisc(); }
    }


    public override void onAppGoesToBackground()
    {
    }


    public override void onAppReturnsToForeground()
    {
    }
}
}
