/*
 * FB-network profile that keeps the base profile fields and derives its qid by prefixing the id.
 */
using com.renvoto.social;
using com.renvoto.social.impl;


namespace com.renvoto.fbplus
{
	public class SocialProfileFB : SocialProfileBase
	{
        public SocialProfileFB(string id, string fullname, string locale, string pageurl, SOCIAL_GENDER gender) : base(id, fullname, locale, pageurl, gender){}
        public SocialProfileFB() { }


       	public override SOCIAL_NETWORK getSocialNetwork()
		{
			return SOCIAL_NETWORK.FB;
		}


        public override string getQid()
        {
            // A char plus a string concatenates, so an id of "123" gives the qid "f123".
            return 'f' + ((ISocialProfile)this).getId();
        }
    }
}
