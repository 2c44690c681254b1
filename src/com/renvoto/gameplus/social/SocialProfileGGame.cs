/*
 * GP-network profile that adds small and big photo URLs to the base profile fields. The full
 * constructor fills locale and page URL with empty strings and sets gender to UNKNOWN. The qid is
 * the plain id with no prefix. Saving and loading handle the base fields first, then the two URLs
 * under their own keys; a missing key loads as null.
 */
using com.renvoto.social;
using com.renvoto.social.impl;


namespace com.renvoto.gameplus.social
{
	public class SocialProfileGGame : SocialProfileBase
	{
        private string mPicSmallUrl;
        private string mPicBigUrl;


        public SocialProfileGGame(string id, string fullname, string picSmallUrl, string picBigUrl) : base(id, fullname, string.Empty, string.Empty, SOCIAL_GENDER.UNKNOWN) 
        {
            mPicSmallUrl = picSmallUrl;
            mPicBigUrl = picBigUrl;
        }
        public SocialProfileGGame() { }


        public override SOCIAL_NETWORK getSocialNetwork()
		{
			return SOCIAL_NETWORK.GP;
		}


        public string getPhotoUrl(bool bSmall)
        {
            return bSmall ? mPicSmallUrl : mPicBigUrl;
        }


        public override string getQid()
        {
            return ((ISocialProfile)this).getId();
        }


        /// <override />
        public override void saveToStorage()
        {
            base.saveToStorage();

            // Uses the same keys as loadFromStorage, so a rename in one place must be matched in
            // the other.
            Framework.IStorage store = Bill.Game.Store.get();
            store.setString("sp_gpg_pics", mPicSmallUrl);
            store.setString("sp_gpg_picb", mPicBigUrl);
        }
		
		
		/// <override />
		public override void loadFromStorage()
		{
			base.loadFromStorage();

			Framework.IStorage store = Bill.Game.Store.get();
            mPicSmallUrl = store.getString("sp_gpg_pics", null);
            mPicBigUrl = store.getString("sp_gpg_picb", null);
		}
    }
}
