namespace com.renvoto.social
{
	/// <summary>
	/// Fixed alias strings for the viewer and the opponent, usable as alias arguments.
	/// </summary>
	public static class ALIAS
	{
		public const string VIEWER = "viewer";
		public const string OPPONENT = "opponent";
	}
}
