/*
 * Turns a saved-image notice into an ISocialPhoto. onImageFileSaved parses the id and alias and
 * tells the data center the data is ready, with this object as getter. The dispatcher then calls
 * getData, which reads the saved file into a texture. Subclasses supply the file name lookup and
 * the download.
 */
using System;
using UnityEngine;
using com.renvoto.baselib.utils;
using com.renvoto.baselib.datacenter;
using com.renvoto.social;
using com.renvoto.social.impl;

namespace com.renvoto.baselib.image
{
	public abstract class ImageServiceBase : UnitySplitter, IDataGetter<ISocialPhoto>, ITorlafenImage
	{
		public void onImageFileSaved(string _args)
		{
			BelvoNo.getMisc().debugLog("ImageServiceBase::onImageFileSaved " + _args, com.renvoto.baselib.misc.LOG_COLOR.DEBUG );
			String mImageId, mImageAlias;
			try
			{
				// If parsing throws or yields fewer than two parts, the notice is ignored.
				String[] str = split(_args);
				mImageId = str[0];
				mImageAlias = str[1];
			}
			catch(Exception ex)
			{
				return;
			}
			
			BelvoNo.getMisc().debugLog("ImageServiceBase::onImageFileSaved2 ", com.renvoto.baselib.misc.LOG_COLOR.DEBUG );
			IDataCenterInstance.get().onDataLoaded<ISocialPhoto>(mImageId, mImageAlias, this);
		}

		private Texture2D createTextureFromSavedImageFile(String mImageId, String imageAlias)
		{
			// Every alias but "viewer" reads the temp file.
			String path = getSavedImageFileName(mImageId, imageAlias, imageAlias != "viewer");
			if(path == null) return null;
			return ImageTextureFactory.createTextureFromImageFile( path );
		}

		public ISocialPhoto getData( string imageId, string imageAlias )
		{
			return new SocialPhoto( createTextureFromSavedImageFile( imageId, imageAlias ) );
		}

		public abstract string getSavedImageFileName(string imageId, string imageAlias, bool bUseTempFile);
		public abstract void loadImageFromUrl (string imageId, string imageAlias, string imgUrl);
	}
}
