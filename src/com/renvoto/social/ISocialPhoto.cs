using UnityEngine;

namespace com.renvoto.social
{
	public interface ISocialPhoto
	{
		Texture2D getTexture();
	}
}
