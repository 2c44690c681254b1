using System;
using UnityEngine;

namespace Framework.imageManager
{
	/// <summary>
	/// Registers _IImageListener instances for an image by id, file name, URL and int flags, and
	/// receives the loaded Texture2D.
	/// </summary>
	public interface IImageKeeper
	{
		void addListener(String imageId, string imageFileName, String imageUrl, int image_flags, _IImageListener listener);
		void onImageLoaded(String imageId, string imageFileName, Texture2D texture);
	}
}
