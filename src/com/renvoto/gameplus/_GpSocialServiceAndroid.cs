/*
 * Android social service that sends person requests to Java through one GpAndroidService handle.
 * It serves as its own profile provider, photo provider and profile-loaded listener. A photo
 * request first loads the profile through the data center. onDataLoaded then asks BelvoNo's image
 * loader for the profile photo at size 128.
 */
using com.renvoto.gameplus.utils;

using com.renvoto.baselib.datacenter;

using com.renvoto.social;
using com.renvoto.social.impl;

using Framework.imageManager;
using Framework;

using com.renvoto.gameplus.social;

namespace com.renvoto.gameplus
{
	public class _GpSocialServiceAndroid : IGpService, IGpSocial, ISocialProvider, IDataProvider<ISocialPhoto>, IDataProvider<ISocialProfile>, IDataLoaded<ISocialProfile>
	{
		private GpAndroidService android = new GpAndroidService("getSocial");


        public _GpSocialServiceAndroid() {}


		void IGpSocial.loadProfiles(params string[] playerIds)
        {
            string arr = null;

            // Joins the ids with single spaces, so "a", "b", "c" become "a b c"; with no ids arr
            // stays null and Java is not called.
            foreach (string str in playerIds)
            {
                if (arr == null)
                    arr = str;
                else
                    arr += " " + str;
            }

            if (arr != null)
                android.callAndroid("loadPersons", new object[] { arr });
        }


        IDataProvider<ISocialProfile> ISocialProvider.getProfileProvider()
        {
            return this;
        }


        IDataProvider<ISocialPhoto> ISocialProvider.getPhotoProvider()
        {
            return this;
        }


        void IDataProvider<ISocialProfile>.loadData(string profileId, string profileAlias)
        {
			// Only the exact alias "viewer" loads the current person.
			android.callAndroid("viewer" == profileAlias ? "loadCurrentPerson" : "loadPerson", new object[] {profileId, profileAlias});
        }


        void IDataProvider<ISocialPhoto>.loadData(string profileId, string profileAlias)
        {
            IDataCenterInstance.get().loadData(profileId, profileAlias, ((ISocialProvider)this).getProfileProvider(), this);
        }


        void IDataLoaded<ISocialProfile>.onDataLoaded(string dataId, string dataAlias, ISocialProfile data)
        {
            // Profiles of other types are ignored and no image is requested.
            social.SocialProfileGPlus profile = data is social.SocialProfileGPlus ? data as social.SocialProfileGPlus : null;

            if (profile != null)
                BelvoNo.getImage().loadImageFromUrl(dataId, dataAlias, profile.getPhotoUrl(128));
        }
    }
}
