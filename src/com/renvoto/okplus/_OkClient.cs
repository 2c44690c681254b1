/*
 * Base for the object that receives OK sign-in results from OkPlus. Each public underscore method
 * calls the matching abstract hook; only a successful sign-in also tells the social service, and
 * the string argument is ignored in every case.
 */
using UnityEngine;
using com.renvoto.baselib.utils;
using com.renvoto.baselib.misc;
using com.renvoto.social;

namespace com.renvoto.okplus
{
    public abstract class _OkClient :  UnitySplitter
    {
        public abstract void onSignInSucceeded();
        public abstract void onSignInFailed();
        public abstract void onSignedOut();

        protected _OkClient(){

        }

        public void _onSignInSucceeded (string _str)
        {
            onSignInSucceeded();
            // Runs after the subclass hook, so SocialService learns of the sign-in only once the
            // client has handled it.
            ISocialServiceInstance.get()._onSignInSucceeded( SOCIAL_NETWORK.OK );
        }

        public void _onSignInFailed (string _str)
        {
            onSignInFailed();
        }

        public void _onSignedOut (string _str)
        {
            onSignedOut();
        }



    }
}
