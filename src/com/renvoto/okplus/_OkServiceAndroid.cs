/*
 * Android implementation of the OK service that forwards calls to a native class through
 * AndroidService. It also serves as its own profile and photo provider for the data center. A
 * photo request first loads the profile with this object as listener, and the loaded profile's
 * picture URL is then handed to the image loader, so photos exist only for profiles that arrive as
 * SocialProfileOK.
 */
using com.renvoto.baselib.datacenter;
using com.renvoto.baselib.image;
using com.renvoto.baselib.misc;
using com.renvoto.baselib.utils;
using com.renvoto.social;
using UnityEngine;

namespace com.renvoto.okplus
{
    public class _OkServiceAndroid : _OkServiceBase, IDataLoaded<ISocialProfile>, IDataProvider< ISocialPhoto >, IDataProvider< ISocialProfile >
    {
        private AndroidService android;

        public _OkServiceAndroid() :
            base()
        {
            // Native factory method is chosen by build type: "getDebug" in debug builds,
            // "getRelease" otherwise.
            android = new AndroidService("com.renvoto.ok.OkPlus", Debug.isDebugBuild == true ? "getDebug" : "getRelease");
        }

        void IDataProvider<ISocialProfile>.loadData(string playerId, string playerAlias)
        {
        	// Only the "viewer" alias triggers a native call; any other alias gets no request and
        	// no callback.
        	if("viewer" == playerAlias)
        	{
	            android.callAndroid("getViewerInfo", playerId, playerAlias);
	        }

            
        }

        void IDataProvider<ISocialPhoto>.loadData(string playerId, string playerAlias)
        {
            // Loads the profile rather than a photo, with this object as listener, so the picture
            // URL arrives in onDataLoaded below.
            IDataCenterInstance.get().loadData<ISocialProfile>(playerId, playerAlias, getProfileProvider(), this); // request for pic_url !!
        }

        void IDataLoaded<ISocialProfile>.onDataLoaded(string playerId, string playerAlias, ISocialProfile data)
        {
            // Anything that is not a SocialProfileOK is ignored, and no image load starts.
            SocialProfileOK lSp = data is SocialProfileOK ? data as SocialProfileOK : null;

            BelvoNo.getMisc().debugLog("ISocialProfile:: onDataLoaded !!!!!!!!!!!!!!!", LOG_COLOR.DEBUG);

            if (lSp != null)
            {
                // Image is keyed by the same player id and alias as the photo request.
                BelvoNo.getImage().loadImageFromUrl(playerId, playerAlias, lSp.getPicUrl());
            }
        }

        #region _OkServiceBase implementation

        public override void signIn()
        {
            android.callAndroid("signIn");
        }

        public override void signOut()
        {
            android.callAndroid("signOut");
        }

        public override void loadViewerProfile()
        {
            // Unlike loadData, passes no id or alias to the native call.
            android.callAndroid("getViewerInfo");
        }

        public override void streamPublish(string message )
        {
            android.callAndroid("streamPublish", message);
        }

        public override void shareAddLink(string link, string comment)
        {
            android.callAndroid("shareAddLink", link, comment);
        }

        /// <summary>
        /// Returns this, so one object serves as both photo and profile provider.
        /// </summary>
        public override IDataProvider< ISocialPhoto > getPhotoProvider()
        {
            return this;
        }

        public override IDataProvider< ISocialProfile > getProfileProvider()
        {
            return this;
        }
        #endregion
    }
}
