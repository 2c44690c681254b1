/*
 * VK profile, a base profile tagged with the VK network and a 'v' qid prefix.
 */
namespace com.renvoto.social.impl
{
	public class SocialProfileVK : SocialProfileBase
	{
		public SocialProfileVK(string id, string fullname, string locale, string pageurl, SOCIAL_GENDER gender) :
			base(id, fullname, locale, pageurl, gender)
		{
		}

		public override SOCIAL_NETWORK getSocialNetwork()
		{
			return SOCIAL_NETWORK.VK;
		}

		public override string getQid()
		{
			// SocialService strips the 'v' and returns no provider, so VK qids never reach a
			// loader.
			return 'v'+((ISocialProfile)this).getId();
		}
	}
}
