/*
 * Notification kinds with aliases: CENTRAL equals START_INFO, pink equals NEUTRAL, and yellow
 * follows pink as 3.
 */
namespace Bill.Game
{
	public enum NotificationType
	{
		START_INFO = 0,
		STOP_INFO,
		NEUTRAL,
		CENTRAL = START_INFO,
		pink = NEUTRAL,
		yellow
	}
}
