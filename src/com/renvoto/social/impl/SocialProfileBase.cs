/*
 * Common profile state shared by every social network: id, name, locale, page URL and gender,
 * exposed only through explicit ISocialProfile members. Profiles persist under fixed "sp_" keys in
 * Store, so only one profile is stored at a time, and "sp_sn" records which subclass SocialService
 * must construct before loadFromStorage refills it.
 */
using Bill.Game;
using com.renvoto.baselib.image;
using com.renvoto.baselib.misc;
using Framework;

namespace com.renvoto.social.impl
{
	public abstract class SocialProfileBase : ISocialProfile
	{
		private string mId;
		private string mFullname;
		private string mLocale;
		private string mPageurl;
		private SOCIAL_GENDER mGender;

		public abstract SOCIAL_NETWORK	getSocialNetwork();

		public abstract string getQid();

		public SocialProfileBase(string id, string fullname, string locale, string pageurl, SOCIAL_GENDER gender)
		{
			mId = id;
			mFullname = fullname;
			mLocale = locale;
			mPageurl = pageurl;
			mGender = gender;
		}

		/// <summary>
		/// Empty form meant to be filled by loadFromStorage.
		/// </summary>
		public SocialProfileBase()
		{
		}

		#region ISocialProfile implementation

		/// <summary>
		/// Explicit interface member, so subclasses must cast to ISocialProfile to read the id, as
		/// getQid does.
		/// </summary>
		string ISocialProfile.getId()
		{
			return mId;
		}

		string ISocialProfile.getFullname()
		{
			return mFullname;
		}

		string ISocialProfile.getLocale()
		{
			return mLocale;
		}

		string ISocialProfile.getPageUrl()
		{
			return mPageurl;
		}

		SOCIAL_GENDER ISocialProfile.getGender()
		{
			return mGender;
		}
		#endregion
		

		#region save/load in/out stroage
		
		public virtual void saveToStorage()
		{
			IStorage lStore = Store.get();
			
			BelvoNo.getMisc().debugLog("SocialProfileBase::saveToStorage "+(int)getSocialNetwork(), LOG_COLOR.DEBUG); 
			// Network code that SocialService reads back to choose the subclass when restoring.
			lStore.setInt("sp_sn", (int)getSocialNetwork());
			lStore.setString("sp_id", mId);
			lStore.setString("sp_name", mFullname);
			lStore.setString("sp_locale", mLocale);
			lStore.setString("sp_page", mPageurl);
			lStore.setInt("sp_gender", (int)mGender);
		}
		
		public virtual void loadFromStorage()
		{
			IStorage lStore = Store.get();
			
			mId = lStore.getString("sp_id", null);
			mFullname = lStore.getString("sp_name", null);
			mLocale = lStore.getString("sp_locale", null);
			mPageurl = lStore.getString("sp_page", null);
			// Missing gender falls back to UNKNOWN; the string fields fall back to null.
			mGender = (SOCIAL_GENDER)lStore.getInt("sp_gender", (int)SOCIAL_GENDER.UNKNOWN);
		}
		#endregion
	}
}
