namespace Rules
{
	/// <summary>
	/// Three ball placement modes numbered 0 to 2; the default value is PLACE_SIMPLE.
	/// </summary>
	public enum BallPlacer
	{
		PLACE_SIMPLE,
		PLACE_PREVIOUS,
		PLACE_ADD_BALL
	}
}
