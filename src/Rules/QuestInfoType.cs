namespace Rules
{
	/// <summary>
	/// Counting on from STATE_BALLS = 2 gives STATE_SHOOTS 3, STATE_VS 4, STATE_8KA 5 and STATE_1P1
	/// 6, the same value as STATE_POINTS2.
	/// </summary>
	public enum QuestInfoType
	{
		STATE_NONE,
		STATE_POINTS,
		STATE_POINTS2 = 6,
		STATE_BALLS = 2,
		STATE_SHOOTS,
		STATE_VS,
		STATE_8KA,
		STATE_1P1
	}
}
