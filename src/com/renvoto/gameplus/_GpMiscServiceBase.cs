/*
 * Base for the misc services: each subclass must implement image loading. The profile and photo
 * providers return null unless a subclass overrides them, as the Android service does.
 */
using com.renvoto.baselib.utils;
using com.renvoto.baselib.datacenter;
using UnityEngine;
using com.renvoto.baselib.misc;
using com.renvoto.social;
using com.renvoto.social.impl;
using Framework.imageManager;

using com.renvoto.gameplus.social;

namespace com.renvoto.gameplus
{
	public abstract class _GpMiscServiceBase : IGpService, IGpMisc, ISocialProvider
	{	
		public abstract void _loadImage(string imageId, string imageFileName, string url, int _image_flags);
		
		
		protected _GpMiscServiceBase()
		{
		}
		
		
		public virtual IDataProvider<ISocialProfile> getProfileProvider()
		{
			return null;
		}
		
		
		public virtual IDataProvider<ISocialPhoto> getPhotoProvider()
		{
			return null;		
		}
    }
}
