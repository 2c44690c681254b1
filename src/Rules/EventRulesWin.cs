/*
 * Reports a win for the side given by the userSitLeft flag.
 */
using Framework;

namespace Rules
{
	public class EventRulesWin
	{
		public bool								userSitLeft;

		public EventRulesWin(bool _userSitLeft)
		{
			userSitLeft = _userSitLeft;
		}
	}
}
