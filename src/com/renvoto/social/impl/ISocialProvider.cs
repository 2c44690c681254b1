/*
 * Gives the photo and profile IDataProvider instances that a social backend supplies.
 */
using com.renvoto.baselib.datacenter;

namespace com.renvoto.social.impl
{
	public interface ISocialProvider
	{
		IDataProvider<ISocialPhoto> getPhotoProvider();
		IDataProvider<ISocialProfile> getProfileProvider();
	}
}
