/*
 * Shared state and callback handling for every FB service: it keeps the bound client and a
 * signed-in flag, and leaves platform actions and data providers to subclasses. Incoming string
 * messages become state changes and client notifications. If a callback arrives before init, only
 * the flag changes and no client is told. A successful sign-in also reports the FB network to the
 * shared social service. Profile messages are parsed into a SocialProfileFB and handed to the data
 * center.
 */
using System;
using Framework.imageManager;
using UnityEngine;


using com.renvoto.social;
using com.renvoto.social.impl;

using com.renvoto.baselib.utils;
using com.renvoto.baselib.datacenter;
using com.renvoto.baselib.datacenter.impl;

namespace com.renvoto.fbplus
{
	public abstract class _FbPlusServiceBase : UnitySplitter, IFbPlus, ISocialProvider
    {
        private FbClient mClient;
        /// <summary>
        /// Changed only by the sign-in and sign-out callbacks, not by signIn() or signOut(), so it
        /// flips when the platform reports back.
        /// </summary>
        private bool mIsSignedIn;


        protected _FbPlusServiceBase() {}


        public void init(FbClient client)
        {
            mClient = client;
        }
        

        public bool isSignedIn()
        {
            return mIsSignedIn;
        }


        public abstract void signIn();


        public abstract void signOut();


        public void onSignInSucc(string _arg)
        {
            mIsSignedIn = true;

            if (mClient != null)
                mClient.onSignInSucceeded();

	        // Runs even when no client is bound, so the social service hears about every
	        // successful sign-in.
	        ISocialServiceInstance.get()._onSignInSucceeded(SOCIAL_NETWORK.FB);
        }


        public void onSignout(string _arg)
        {
            mIsSignedIn = false;

            if (mClient != null)
                mClient.onSignedOut();
        }


        public abstract void presentShareDialog(string name, string caption, string description, string link);


        public void onSharePostPerformed(string _arg)
        {
            if (mClient != null)
                mClient.onSharePostPerformed();
        }


        public void onUserProfileLoaded(string _str)
        {
            string id, alias, fullname, locale, pageurl, gendr, qid;

            // Expects at least seven fields in order: data id, alias, full name, locale, page URL,
            // gender, qid. A shorter message throws inside the try and is dropped without any
            // report; extra fields are ignored.
            try
            {
                string[] strArr = split(_str);

                id = strArr[0];
                alias = strArr[1];

                fullname = strArr[2];
                locale = strArr[3];
                pageurl = strArr[4];
                gendr = strArr[5];
                qid = strArr[6];
            }
            catch (Exception)
            {
                return;
            }

            // The qid field, not the first field, becomes the profile's id, while the first two
            // fields key the data center entry. Gender must be exactly "male" or "female", so
            // "Male" or an empty string gives UNKNOWN.
            IDataCenterInstance.get().onDataLoaded(id, alias, new DataGetterSimple<ISocialProfile>(new SocialProfileFB(qid, fullname, locale, pageurl, 
               gendr == "male" ? SOCIAL_GENDER.MALE : gendr == "female" ? SOCIAL_GENDER.FEMALE : SOCIAL_GENDER.UNKNOWN)));
        }


        public abstract IDataProvider<ISocialPhoto> getPhotoProvider();
		public abstract IDataProvider<ISocialProfile> getProfileProvider();
	}


}
