/*
 * Describes one foul: its foulState, FoulPriority and descId, the foul ball or -1, and optional
 * named integers such as get and need.
 */
using System.Collections.Generic;
using Framework;

namespace Rules
{
	public class EventRulesFoul
	{
		public int								foulState;
		public int								descId;
		public FoulPriority						priority;
		public int								foulBall;
		public Dictionary<string, int>			foulExtInfo;
		
		public EventRulesFoul(int _foulState, FoulPriority _priority, int _descId, int _foulBall, Dictionary<string, int> _foulExtInfo = null)
		{
			foulState = _foulState;
			priority = _priority;
			descId = _descId;
			foulBall = _foulBall;
			foulExtInfo = _foulExtInfo;
		}
	}
}
