/*
 * Base for a single foul check: subclasses bracket a move with moveStart and moveFinish2 and
 * report fouls by dispatching EventRulesFoul.
 */
using Framework;
using Interaction;

namespace Rules
{
	public abstract class IFoulCase: EventDispatcher
	{
		public abstract void replaceCtrl(IController _ctrl);
		public abstract void moveStart();
		public abstract void moveFinish2();
		public abstract void setBallType(BallType _ballType);
		public abstract void endFirstMoveFoul();
		public abstract void destroy();
	}
}
