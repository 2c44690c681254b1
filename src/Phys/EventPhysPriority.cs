namespace Phys
{
	/// <summary>
	/// Priorities 0 and -1, usable as int priority arguments; addEventListener's default 0 equals
	/// PRIORITY_RULES.
	/// </summary>
	public enum EventPhysPriority
	{
		PRIORITY_RULES = 0,
		PRIORITY_PREDICT = -1
	}
}
