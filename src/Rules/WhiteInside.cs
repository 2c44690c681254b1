/*
 * Fouls with state 1, white-inside priority and desc 0 each time ball 0 goes inside during a move.
 * It listens only between moveStart and moveFinish2.
 */
using Framework;
using Interaction;
using Phys;

namespace Rules
{
	public class WhiteInside : IFoulCase
	{
		private PhysWorld 						world;
		
		public WhiteInside(PhysWorld _world)
		{
			world = _world;
		}
		
		public override void moveStart()
		{
			world.addEventListener <EventBallInside>(onBallInside);
		}
		
		public override void moveFinish2()
		{
			world.removeEventListener <EventBallInside>(onBallInside);
		}
		
		private void onBallInside(EventBallInside _ev)
		{
			if (_ev.id == 0)
			{
				dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WHITE_INSIDE, 0, 0));
			}
		}
		
		public override void setBallType(BallType _ballType)
		{}
		
		public override void endFirstMoveFoul()
		{}
		
		public override void replaceCtrl(IController _ctrl)
		{}

		public override void destroy()
		{
			// Removes the same listener as moveFinish2, so a case destroyed mid-move stops
			// reacting.
			world.removeEventListener <EventBallInside>(onBallInside);
			world = null;
		}
	}
}
