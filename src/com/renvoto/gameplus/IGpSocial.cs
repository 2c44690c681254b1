/*
 * Social service loading profiles for zero or more player ids via params, plus a profile with
 * display name and URL.
 */
using com.renvoto.social.impl;


namespace com.renvoto.gameplus
{
	public interface IGpSocial : IGpService, ISocialProvider
	{
		void loadProfiles(params string[] playerIds);
	}
	
	public interface IGpSocialProfile
	{
		string getDisplayName();
		string getProfileUrl();
	}
}
