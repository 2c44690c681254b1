/*
 * Carries no data; dispatching it alone marks the end of a move.
 */
using Framework;

namespace Rules
{
	public class EventRulesMovementFinish
	{
		public EventRulesMovementFinish()
		{
		}
	}
}
