namespace Rules
{
	/// <summary>
	/// Ball categories numbered 0 to 4, from BALL_WHITE at 0 to BALL_NONE at 4.
	/// </summary>
	public enum BallType
	{
		BALL_WHITE,
		BALL_SOLID,
		BALL_STRIPE,
		BALL_BLACK,
		BALL_NONE
	}
}
