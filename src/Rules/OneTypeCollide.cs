/*
 * Checks the first ball hit in each move against the assigned ballType, fouling with state 1 and
 * wrong-collide priority. Before a type is assigned, only a black first hit fouls, with desc 200.
 * No contact at all fouls with desc 202 at moveFinish2.
 */
using Framework;
using Interaction;
using Phys;

namespace Rules
{
	public class OneTypeCollide : IFoulCase
	{
		private PhysWorld						world;
		private int 							numFirst;
		private BallType 						ballType = BallType.BALL_NONE;
		
		public OneTypeCollide(PhysWorld _world)
		{
			world = _world;
		}
		
		public override void destroy()
		{
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			world = null;
		}
		
		public override void setBallType(BallType _ballType)
		{
			ballType = _ballType;
		}
		
		public override void moveStart()
		{
			numFirst = -1;
			world.addEventListener<EventBallBallCollide>(onBallBallCollide);
		}
		
		private void onBallBallCollide(EventBallBallCollide _ev)
		{
			if (numFirst == -1)
			{
				// Only the first contact is judged; when id1 is 0, the other ball is taken.
				numFirst = (_ev.id1 == 0)? _ev.id2 : _ev.id1;
				if (ballType == BallType.BALL_NONE)
				{
					if (BallTypes.getBallType(numFirst) == BallType.BALL_BLACK)
					{
						dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 200, 0));
					}
					return;
				}
				
				// A mismatch gives desc 3 when solid is assigned, 203 for stripe and 200 for any
				// other type. For example, stripe assigned and a solid hit first gives 203.
				if (BallTypes.getBallType(numFirst) != ballType)
				{
					if (ballType == BallType.BALL_SOLID)
					{
						dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 3, 0));
					}
					else if (ballType == BallType.BALL_STRIPE)
					{
						dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 203, 0));
					}
					else
					{
						dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 200, 0));
					}
				}
			}
		}
		
		public override void moveFinish2()
		{
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			if (numFirst == -1)
			{
				dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 202, -1));
			}
		}
		
		public override void replaceCtrl(IController _ctrl)
		{}
		
		public override void endFirstMoveFoul()
		{}
	}
}
