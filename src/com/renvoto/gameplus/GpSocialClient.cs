/*
 * Concrete social client with an empty profile hook; service fetches the social interface from
 * Gameplus on each access.
 */
namespace com.renvoto.gameplus
{
public class GpSocialClient : com.renvoto.gameplus._GpSocialClient
{
    public GpSocialClient() {}


    public IGpSocial service
    {
        get { return global::Gameplus.getSocial(); }
    }


    public override void onProfileLoaded(IGpSocialProfile profile)
    {}
}
}
