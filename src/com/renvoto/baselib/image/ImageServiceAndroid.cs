/*
 * Image service backed by a Java object taken from BelvoNoService's getDebug or getRelease
 * factory, chosen by build type, then its getImageFileFactory entry; the temp-file flag is sent as
 * 1 or 0.
 */
using com.renvoto.baselib.utils;

namespace com.renvoto.baselib.image
{
	public class ImageServiceAndroid : ImageServiceBase
	{
		private AndroidService android;
		
		public ImageServiceAndroid()
		{
			android = new AndroidService("com.renvoto.base.BelvoNoService", UnityEngine.Debug.isDebugBuild ? "getDebug" : "getRelease", "getImageFileFactory");
		}

		public override string getSavedImageFileName(string imageId, string imageAlias, bool bUseTempFile)
		{
			return android.callAndroid<string>("getSavedImageFileName", imageId, imageAlias, bUseTempFile ? 1 : 0);
		}

		public override void loadImageFromUrl(string imageId, string imageAlias, string imgUrl)
		{
			android.callAndroid("loadImageFromUrl", imageId, imageAlias, imgUrl);
		}
	}
}
