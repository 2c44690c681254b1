/*
 * Announces a chosen BallType and whether it is the local player's; the constructor leaves
 * userSitLeft false.
 */
using Framework;

namespace Rules
{
	public class EventRulesTypeChoose
	{
		public BallType						ballType;
		public bool							userSitLeft;
		public bool							isMe;

		public EventRulesTypeChoose(BallType _ballType, bool _isMe)
		{
			ballType = _ballType;
			isMe = _isMe;
		}
	}
}
