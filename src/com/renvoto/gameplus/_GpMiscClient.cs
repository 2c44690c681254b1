/*
 * Abstract receiver for misc messages. The background and foreground handlers just call the
 * subclass hooks. Player messages are parsed into a SocialProfileGGame, which is published to the
 * data center.
 */
using System;

using UnityEngine;
using Bill;

using com.renvoto.baselib.misc;

namespace com.renvoto.gameplus
{	
	public abstract class _GpMiscClient : IGpClient
	{
        public abstract void onAppGoesToBackground();
        public abstract void onAppReturnsToForeground();



        public void _onMiscAppGoesToBackground()
        {
            onAppGoesToBackground();
        }

        public void _onMiscAppReturnsToForeground()
        {
            onAppReturnsToForeground();
        }



        /// <summary>
        /// Needs six fields in order: id, fn, name, small photo URI, big photo URI, qid. A shorter
        /// message is dropped. The first two fields key the data center entry and the qid becomes
        /// the profile's id.
        /// </summary>
        public void _onPlayerLoaded(string _str)
        {
            string fn, id, name, uriPhotoSmall, uriPhotoBig, qid;
            try
            {
                string[] strarr = split(_str);

                id = strarr[0];
                fn = strarr[1];
                name = strarr[2];
                uriPhotoSmall = strarr[3];
                uriPhotoBig = strarr[4];
                qid = strarr[5];
            }
            catch (Exception)
            {
                return;
            }
            

            com.renvoto.baselib.datacenter.IDataCenterInstance.get().onDataLoaded<com.renvoto.social.ISocialProfile>(id, fn, 
                new com.renvoto.baselib.datacenter.impl.DataGetterSimple<com.renvoto.social.ISocialProfile>(new social.SocialProfileGGame(qid, name, uriPhotoSmall, uriPhotoBig)));
        }
	}
}
