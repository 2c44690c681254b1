/*
 * Wraps a Texture2D as an ISocialPhoto, returning it through the explicit interface method only.
 */
using com.renvoto.baselib.image;
using UnityEngine;

namespace com.renvoto.social.impl
{
	public class SocialPhoto : ISocialPhoto
	{
		Texture2D mTex;

		public SocialPhoto(Texture2D tex)
		{
			mTex = tex;
		}

		#region ISocialPhoto implementation

		Texture2D ISocialPhoto.getTexture ()
		{
			return mTex;
		}

		#endregion
	}
}
