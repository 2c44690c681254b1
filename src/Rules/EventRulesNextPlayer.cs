/*
 * Signals a turn change, with whether a foul followed the shot and the userSitLeft side flag.
 */
using Framework;

namespace Rules
{
	public class EventRulesNextPlayer
	{
		public bool								foulAfterShoot;
		public bool								userSitLeft;
		
		public EventRulesNextPlayer(bool _foulAfterShoot, bool _userSitLeft)
		{
			foulAfterShoot = _foulAfterShoot;
			userSitLeft = _userSitLeft;
		}
	}
}
