/*
 * Immutable pair of display name and profile URL exposed through IGpSocialProfile, with no loading
 * of its own.
 */
using Framework.imageManager;

namespace com.renvoto.gameplus
{
    public class _GpProfile : IGpSocialProfile
    {
        string name;
        string urlProfile;


        public _GpProfile(string _name, string _urlProfile)
        {
            name = _name;
            urlProfile = _urlProfile;
        }


        string IGpSocialProfile.getDisplayName()
        {
            return name;
        }


        string IGpSocialProfile.getProfileUrl()
        {
            return urlProfile;
        }
    }
}
