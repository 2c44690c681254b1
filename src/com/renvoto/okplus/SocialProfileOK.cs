/*
 * Odnoklassniki profile that adds a picture URL to the shared base profile and keeps it in local
 * storage next to the base fields. The qid prefix 'o' is what SocialService uses to route this
 * profile's id back to OkPlus.
 */
using Bill.Game;
using com.renvoto.baselib.image;
using com.renvoto.social;
using Framework;
using UnityEngine;

namespace com.renvoto.okplus
{
	public class SocialProfileOK : com.renvoto.social.impl.SocialProfileBase
	{
		private string mPicUrl;

		/// <summary>
		/// Gender strings other than exactly "male" or "female", including null, map to UNKNOWN.
		/// </summary>
		public SocialProfileOK(string id, string fullname, string locale, string pageurl, string gender, string picUrl) :
			base(id, fullname, locale, pageurl, (gender == "male" ? SOCIAL_GENDER.MALE : ( gender == "female" ? SOCIAL_GENDER.FEMALE : SOCIAL_GENDER.UNKNOWN )))
		{
			mPicUrl = picUrl;
		}

		/// <summary>
		/// Empty profile meant to be filled by loadFromStorage.
		/// </summary>
		public SocialProfileOK()
		{

		}

		public override SOCIAL_NETWORK getSocialNetwork()
		{
			return SOCIAL_NETWORK.OK;
		}

		public override string getQid()
		{
			// Example: id "123" gives qid "o123"; SocialService strips the 'o' again before
			// calling OkPlus.
			return 'o'+((ISocialProfile)this).getId();
		}

		public string getPicUrl()
		{
			return mPicUrl;
		}
		
		public override void saveToStorage()
		{
			base.saveToStorage();

			IStorage lStore = Store.get();
			// Saved after the base fields under its own key, so the shared profile keys stay in
			// base-class form.
			lStore.setString("sp_ok_pic", mPicUrl);
		}
		
		public override void loadFromStorage()
		{
			base.loadFromStorage();

			IStorage lStore = Store.get();
			// Null when nothing was saved.
			mPicUrl = lStore.getString("sp_ok_pic", null);

		}

	}
}
