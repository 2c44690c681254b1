/*
 * Service and social provider that also loads an image by id, file name, URL and int flags.
 */
using com.renvoto.social.impl;

namespace com.renvoto.gameplus
{
	public interface IGpMisc : IGpService, ISocialProvider
	{
		void _loadImage (string imageId, string imageFileName, string url, int _image_flags);
	}
}
