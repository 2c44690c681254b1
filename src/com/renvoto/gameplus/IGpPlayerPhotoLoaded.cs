using Framework.imageManager;

namespace com.renvoto.gameplus
{
	/// <summary>
	/// IOnImageLoaded fixed to IGpPlayer; it declares no members of its own.
	/// </summary>
	public interface IGpPlayerPhotoLoaded : IOnImageLoaded<IGpPlayer>
	{
	}
}
