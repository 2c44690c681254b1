using UnityEngine;

namespace Framework.imageManager
{
	/// <summary>
	/// Receives new textures with their IMAGE_RELEVANCE and reports its highest relevance as a
	/// byte, the enum's underlying type.
	/// </summary>
	public interface _IImageListener
	{
		void onImageChanged(Texture2D image, IMAGE_RELEVANCE state);
		byte getHighestRelevance();
	}
}
