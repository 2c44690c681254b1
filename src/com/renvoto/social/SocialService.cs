/*
 * Social network codes and a service that loads profiles and photos by id and alias through
 * IDataLoaded callbacks, signs in per network and exposes an event dispatcher.
 */
using com.renvoto.baselib.datacenter;
using Framework;

namespace com.renvoto.social
{
	/// <summary>
	/// UNKNOWN is -1 and the networks use spaced codes, so the default value 0 matches no member.
	/// </summary>
	public enum SOCIAL_NETWORK
	{
		UNKNOWN = -1,
		FB = 1,
		GP = 11,
		VK = 21,
		OK = 31
	}

	public interface ISocialService
	{
		IEventDispatcher getDispatcher();

		void loadProfile(string id, string alias, IDataLoaded<ISocialProfile> listener);

		void loadPhoto(string id, string alias, IDataLoaded<ISocialPhoto> listener);

		void signIn(SOCIAL_NETWORK sn);

		void _onSignInSucceeded(SOCIAL_NETWORK sn);
	}
}
