namespace MelviNix
{
	/// <summary>
	/// Two game types numbered 1 and 2; the default value 0 matches neither.
	/// </summary>
	public enum Game8kaType 
	{
		GAME8KA_SIMPLE = 1,
		GAME8KA_NORMAL = 2,
	}
}
