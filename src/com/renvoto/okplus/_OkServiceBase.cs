/*
 * Shared base for OK services, combining the social provider and IOk interfaces. Subclasses supply
 * the native actions, while onGetViewerInfo turns the callback string into a SocialProfileOK and
 * reports it to the data center under the id and alias carried in that string.
 */
using System;

using com.renvoto.baselib.utils;
using com.renvoto.baselib.datacenter;
using com.renvoto.baselib.datacenter.impl;
using com.renvoto.baselib.image;
using com.renvoto.social;
using com.renvoto.social.impl;
using MiniJSON;
using com.renvoto.baselib.misc;

namespace com.renvoto.okplus
{
    public abstract class _OkServiceBase : UnitySplitter, IOk, ISocialProvider
    {
        AndroidService android;

        public abstract void signIn();
        public abstract void signOut();
        public abstract void loadViewerProfile();
        public abstract void streamPublish( string message );
        public abstract void shareAddLink(string link, string comment);

        protected _OkServiceBase()
        {
        }

        /// <summary>
        /// Default of null makes SocialService skip loading for providers that do not override it.
        /// </summary>
        public virtual IDataProvider< ISocialPhoto > getPhotoProvider()
        {
            return null;
        }

        public virtual IDataProvider< ISocialProfile > getProfileProvider()
        {
            return null;
        }

        public void onGetViewerInfo(string _str)
        {
            string lPid, lPnam, lJson;
            // readArgs fills three out values: the first two become the data center keys and the
            // third is decoded as JSON.
            readArgs(_str, out lPid, out lPnam, out lJson);

            SocialProfileOK   lMeAsSp;

            // Any failure in decoding, casting to JsonHash or reading fields ends the call, and
            // the data center is never notified.
            try
            {
                JsonHash data = (JsonHash)JSON.JsonDecode(lJson);

                // No page URL is taken from the data; "pic_1" becomes the picture URL later used
                // for the photo.
                lMeAsSp =  new SocialProfileOK( 
                    data.getString("uid"),
                    data.getString("name"),
                    data.getString("locale"),
                    null,
                    data.getString("gender"),
                    data.getString("pic_1"));
            }
            catch(Exception)
            {
                return;
            }

            // Wrapped in DataGetterSimple to match what the data center expects.
            IDataCenterInstance.get().onDataLoaded<ISocialProfile>( lPid, lPnam, new DataGetterSimple< ISocialProfile >(lMeAsSp) );
        }
    }
}
