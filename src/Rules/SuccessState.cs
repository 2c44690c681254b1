namespace Rules
{
	/// <summary>
	/// Success levels numbered 0 to 3; the default value is SUCCESS_STATE_NONE.
	/// </summary>
	public enum SuccessState
	{
		SUCCESS_STATE_NONE = 0,
		SUCCESS_STATE_NORM = 1,
		SUCCESS_STATE_GOOD = 2,
		SUCCESS_STATE_WIN = 3
	}
}
