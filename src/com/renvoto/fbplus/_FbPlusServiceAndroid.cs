/*
 * Android FB service that forwards actions and data requests to Java through two AndroidService
 * handles, one for authentication and one for everything else. It serves as its own profile
 * provider, photo provider and profile-loaded listener. A viewer photo request first asks the data
 * center for the viewer profile through this provider. When that profile arrives, onDataLoaded
 * requests the photo using the profile's id. A photo request for anyone else goes straight to Java
 * with null in place of the profile id.
 */
using UnityEngine;
using Framework;

using com.renvoto.baselib.datacenter;
using com.renvoto.baselib.utils;

using com.renvoto.social;


namespace com.renvoto.fbplus
{
	public class _FbPlusServiceAndroid : _FbPlusServiceBase, IDataProvider<ISocialPhoto>, IDataProvider<ISocialProfile>, IDataLoaded<ISocialProfile>
    {
        private AndroidService servAuth;
		private AndroidService servMisc;


        public _FbPlusServiceAndroid()
		{
			// Both handles target the same Java class; the second argument depends on the build
			// type and the third selects the auth or misc object.
			servAuth = new AndroidService("com.renvoto.fb.FbPlus", Debug.isDebugBuild ? "getDebug" : "getRelease", "getAuth");
            servMisc = new AndroidService("com.renvoto.fb.FbPlus", Debug.isDebugBuild ? "getDebug" : "getRelease", "getMisc");
        }


        void IDataProvider<ISocialPhoto>.loadData(string profileId, string profileAlias)
        {
			// An exact, case-sensitive match: only the alias "viewer" takes the two-step path
			// through the data center.
			if(profileAlias == "viewer")
            	IDataCenterInstance.get().loadData(profileId, profileAlias, getProfileProvider(), this);
			else 
				servMisc.callAndroid("loadUserPhoto", new object[] { profileId, profileAlias, null, 128 });
        }


        void IDataProvider<ISocialProfile>.loadData(string profileId, string profileAlias)
        {
            // The alias also selects the Java method: "viewer" loads the viewer profile, any other
            // alias loads a user profile.
            servMisc.callAndroid(profileAlias == "viewer" ? "loadViewerProfile" : "loadUserProfile", new object[] { profileId, profileAlias });
        }


        public override void signIn()
        {
            servAuth.callAndroid("signIn", new object[] {});
        }


        public override void signOut()
        {
            servAuth.callAndroid("signOut", new object[] {});
        }


        public override void presentShareDialog(string name, string caption, string description, string link)
        {
            servMisc.callAndroid("presentShareDialog", new object[] { name, caption, description, link });
        }


        public override IDataProvider<ISocialPhoto> getPhotoProvider()
        {
            return this;
        }


        public override IDataProvider<ISocialProfile> getProfileProvider()
        {
            return this;
        }



        public void onDataLoaded(string dataId, string dataAlias, ISocialProfile profile)
        {
			// Reached only after a viewer photo request; it fills the third slot with the loaded
			// profile's id and passes 128 as the last argument.
			servMisc.callAndroid("loadUserPhoto", new object[] { dataId, dataAlias, profile.getId(), 128 });
        }
    }
}
