namespace Rules
{
	/// <summary>
	/// Implicit values 0 to 5 follow declaration order, from FOUL_PRIORITY_MIN to
	/// FOUL_PRIORITY_TOTAL_LIMIT.
	/// </summary>
	public enum FoulPriority
	{
		FOUL_PRIORITY_MIN,
		FOUL_PRIORITY_WRONG_COLLIDE,
		FOUL_PRIORITY_WHITE_INSIDE,
		FOUL_PRIORITY_POINT_NOT_ENOUGHT,
		FOUL_PRIORITY_BLACK_INSIDE,
		FOUL_PRIORITY_TOTAL_LIMIT
	}
}
