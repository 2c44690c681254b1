using UnityEngine;

namespace Framework.imageManager
{
	/// <summary>
	/// Callback receiving a loaded Texture2D plus a caller-chosen argument of type T.
	/// </summary>
	public interface IOnImageLoaded<T>
	{
		void onImageLoaded(Texture2D image, T arg);
	}
}
