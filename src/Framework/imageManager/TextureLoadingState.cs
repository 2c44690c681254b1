namespace Framework.imageManager
{
	/// <summary>
	/// Two loading states; the default value 0 is LOADING_NOT_STARTED.
	/// </summary>
	public enum TextureLoadingState
	{
		LOADING_NOT_STARTED,
		LOADING_IN_PROGRESS,
	}
}
