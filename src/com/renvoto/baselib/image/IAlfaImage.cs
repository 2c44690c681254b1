namespace com.renvoto.baselib.image
{
	/// <summary>
	/// Requests an image by id and alias from a URL.
	/// </summary>
	public interface ITorlafenImage
	{
		void loadImageFromUrl(string imageId, string imageAlias, string imgUrl);
	}
}
