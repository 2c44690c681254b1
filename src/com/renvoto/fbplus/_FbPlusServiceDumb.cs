/*
 * Fallback FB service for platforms other than Android: sign-in, sign-out and sharing do nothing
 * and both providers return null. The inherited callbacks still update state and notify the client
 * if they are invoked.
 */
using com.renvoto.social;
using com.renvoto.baselib.datacenter;

namespace com.renvoto.fbplus
{
	public class _FbPlusServiceDumb : _FbPlusServiceBase
    {
        public _FbPlusServiceDumb()
	    {
	    }


        public override void signIn()
        {}


        public override void signOut()
        {}


        public override void presentShareDialog(string name, string caption, string description, string link)
        {}


		public override IDataProvider<ISocialPhoto> getPhotoProvider()
        {
            return null;
        }


        public override IDataProvider<ISocialProfile> getProfileProvider()
        {
            return null;
        }
    }
}
