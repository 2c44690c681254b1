/*
 * Abstract social client whose _onProfileLoaded parses a person message into a SocialProfileGPlus
 * and publishes it to the data center. The abstract onProfileLoaded hook is not called from this
 * class.
 */
using System;

using UnityEngine;
using Bill;

namespace com.renvoto.gameplus
{	
	public abstract class _GpSocialClient : IGpClient
	{
	    public abstract void onProfileLoaded(IGpSocialProfile profile);


        public void _onProfileLoaded(string _str)
        {
            string dataId, alias, uriPhoto, language;
            string displayName, profileUrl;
            string id = null;
            int gender;

            // Needs eight fields in order: data id, alias, display name, profile URL, language,
            // photo URI, gender number, id. Too few fields or a non-numeric gender drops the
            // message.
            try
            {
                string[] strarr = split(_str);

                dataId = strarr[0];
                alias = strarr[1];
                displayName = strarr[2];
                profileUrl = strarr[3];
                language = strarr[4];
                uriPhoto = strarr[5];

                gender = Convert.ToInt32(strarr[6]);
                id = strarr[7];
            }
            catch (Exception)
            {
                return;
            }

            // Gender 0 maps to MALE, 1 to FEMALE and any other number to UNKNOWN. The last field
            // becomes the profile id, while the first two key the data center entry.
            com.renvoto.baselib.datacenter.IDataCenterInstance.get().onDataLoaded<com.renvoto.social.ISocialProfile>(dataId, alias,
                new com.renvoto.baselib.datacenter.impl.DataGetterSimple<com.renvoto.social.ISocialProfile>(new social.SocialProfileGPlus(id, displayName, language, profileUrl, uriPhoto,
                gender == 0 ? com.renvoto.social.SOCIAL_GENDER.MALE : gender == 1 ? com.renvoto.social.SOCIAL_GENDER.FEMALE : com.renvoto.social.SOCIAL_GENDER.UNKNOWN)));
        }
	}
}
