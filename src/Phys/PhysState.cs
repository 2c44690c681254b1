namespace Phys
{
	/// <summary>
	/// Physics states numbered 1 to 3; the default value 0 is unnamed.
	/// </summary>
	public enum PhysState
	{
		PHYS_STATE_HIT = 1,
		PHYS_STATE_AI = 2,
		PHYS_STATE_PREDICT = 3
	}
}
