namespace com.renvoto.baselib.image
{
	public interface IAlfaImage
	{
		void loadImageFromUrl(string imageId, string imageAlias, string imgUrl);
	}
}
