/*
 * Gender codes 1 to 3 and a profile giving ids, full name, locale, page URL, gender and
 * SOCIAL_NETWORK.
 */
namespace com.renvoto.social
{
	public enum SOCIAL_GENDER
	{
		UNKNOWN = 1,
		MALE = 2,
		FEMALE = 3
	}

	public interface ISocialProfile
	{
		string getId();
		string getQid();
		string getFullname();

		string getLocale();

		string getPageUrl();

		SOCIAL_GENDER getGender();
		SOCIAL_NETWORK getSocialNetwork();
	}
}
