namespace Framework.imageManager
{
	/// <summary>
	/// Int bit constants at bits 0, 1, 4 and 12 that combine with | into one int flags value.
	/// </summary>
	public struct IMAGE_FLAGS
	{
		public const int SIZE_SMALL = 1 << 0;
		public const int SIZE_BIG = 1 << 1;
		public const int USE_DISK_CACHE = 1 << 4;
		public const int ANDROID_GOOGLE_PLAY_SERVICES = 1 << 12;
	}
}
