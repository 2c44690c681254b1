/*
 * GP-network profile that adds one photo URL to the base fields and stores it under its own key
 * after the base fields; the URL loads as null when absent. The qid is the id unchanged.
 */
using System;
using com.renvoto.social;
using com.renvoto.social.impl;


namespace com.renvoto.gameplus.social
{
	public class SocialProfileGPlus : SocialProfileBase
	{
        private string mPicurl;


        public SocialProfileGPlus(string id, string fullname, string locale, string pageurl, string picurl, SOCIAL_GENDER gender) : base(id, fullname, locale, pageurl, gender) 
        {
            mPicurl = picurl;
        }
        public SocialProfileGPlus() { }


        public override SOCIAL_NETWORK getSocialNetwork()
		{
			return SOCIAL_NETWORK.GP;
		}


        public string getPhotoUrl(int size_pxl)
        {
            // Every "sz=" is renamed to "sz1=" so that only the appended one remains. For example,
            // "/p.jpg?sz=50" with 128 becomes "/p.jpg?sz1=50&sz=128", and "/p.jpg" becomes
            // "/p.jpg?sz=128". Occurrences inside longer parameter names are renamed too.
            string row = mPicurl.Replace("sz=", "sz1=");
            return row + (row.IndexOf('?') == -1 ? "?" : "&") + "sz=" + size_pxl;
        }


        public override string getQid()
        {
            return ((ISocialProfile)this).getId();
        }


        /// <override />
        public override void saveToStorage()
        {
            base.saveToStorage();

            Framework.IStorage store = Bill.Game.Store.get();
            store.setString("sp_gps_pic", mPicurl);
        }
		
		
		/// <override />
		public override void loadFromStorage()
		{
			base.loadFromStorage();
			
			Framework.IStorage store = Bill.Game.Store.get();
            mPicurl = store.getString("sp_gps_pic", null);
		}

    }
}
