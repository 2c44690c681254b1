/*
 * Android misc service that talks to Java through one GpAndroidService handle and serves as its
 * own profile provider, photo provider and profile-loaded listener. A profile request asks Java
 * for the current player when the alias is "viewer" and for the given player otherwise. A photo
 * request first loads the profile through the data center. Once the profile arrives, onDataLoaded
 * asks Java to load the image from the profile's small photo URL. Each step writes a debug log
 * line.
 */
using com.renvoto.baselib.misc;
using com.renvoto.baselib.datacenter;
using com.renvoto.gameplus.utils;
using com.renvoto.social;

using com.renvoto.gameplus.social;


namespace com.renvoto.gameplus
{
	public class _GpMiscServiceAndroid : _GpMiscServiceBase, IDataLoaded<ISocialProfile>, IDataProvider<ISocialPhoto>, IDataProvider<ISocialProfile>
	{
        private GpAndroidService android = new GpAndroidService("getMiscService");


        public _GpMiscServiceAndroid() {}


        void IDataProvider<ISocialProfile>.loadData(string playerId, string playerAlias)
        {
            BelvoNo.getMisc().debugLog("_GpMiscServiceAndroid::loadProfile, id = " + playerId + " alias = " + playerAlias, LOG_COLOR.DEBUG);
            android.callAndroid("viewer" == playerAlias ? "loadCurrentPlayer" : "loadPlayer", new object[] { playerId, playerAlias });
        }


        void IDataProvider<ISocialPhoto>.loadData(string playerId, string playerAlias)
        {
            BelvoNo.getMisc().debugLog("_GpMiscServiceAndroid::loadPhoto, id = " + playerId + " alias = " + playerAlias, LOG_COLOR.DEBUG);
            // Passes this object as the listener, so the profile's arrival continues in
            // onDataLoaded below.
            IDataCenterInstance.get().loadData(playerId, playerAlias, getProfileProvider(), this);
        }


        void IDataLoaded<ISocialProfile>.onDataLoaded(string playerId, string playerAlias, ISocialProfile data)
        {
            BelvoNo.getMisc().debugLog("_GpMiscServiceAndroid::onDataLoaded", LOG_COLOR.DEBUG);
            // Profiles of any other type are ignored, and no image load is requested for them.
            SocialProfileGGame profile = data is SocialProfileGGame ? data as SocialProfileGGame : null;

            if (profile != null)
            {
                BelvoNo.getMisc().debugLog("_GpMiscServiceAndroid::onDataLoaded2, playerId = " + playerId, LOG_COLOR.DEBUG);
                android.callAndroid("loadImageFromUri", new object[] { playerId, playerAlias, profile.getPhotoUrl(true) });
            }
        }
		
		
		public override void _loadImage(string imageId, string imageFileName, string url, int _flags)
        {
            // Only bit 4096 of the flags is passed on: 4097 becomes 4096 and 3 becomes 0.
            android.callAndroid("loadImage", new object[] { imageId, imageFileName, url, _flags & 4096 });
        }


        public override IDataProvider<ISocialProfile> getProfileProvider()
        {
            return this;
        }


        public override IDataProvider<ISocialPhoto> getPhotoProvider()
        {
            return this;
        }
    }
}
