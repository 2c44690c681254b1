namespace Rules
{
	/// <summary>
	/// START_SIMPLE is 0, so default(StartType) is START_SIMPLE, not START_PLACER.
	/// </summary>
	public enum StartType
	{
		START_PLACER = 1,
		START_SIMPLE = 0,
	}
}
