/*
 * Reports a loss for the side given by userSitLeft, with an optional descId defaulting to 0 and
 * optional named integers.
 */
using System.Collections.Generic;
using Framework;

namespace Rules
{
	public class EventRulesLoose
	{
		public int								descId;
		public bool								userSitLeft;
		public Dictionary<string, int>			extInfo;

		public EventRulesLoose(bool _userSitLeft, int _descId = 0, Dictionary<string, int> _extInfo = null)
		{
			descId = _descId;
			userSitLeft = _userSitLeft;
			extInfo = _extInfo;
		}
	}
}
