/*
 * Lazily creates one SocialService on the first get() call and returns that same instance on every
 * later call.
 */
using Bill;

using com.renvoto.social.impl;

namespace com.renvoto.social
{
    public class ISocialServiceInstance
    {
        private static ISocialService mInstance = null;

        public static ISocialService get()
        {
            if (mInstance == null)
                mInstance = new SocialService();

            return mInstance;
        }


    }
}
