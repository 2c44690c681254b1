/*
 * Fouls a move after which no ball is inside: moveFinish2 sends a foul with state 1, minimum
 * priority, foul ball -1, and a descId from Util.random(14, 15).
 */
using Framework;
using Interaction;
using Phys;

namespace Rules
{
	public class AlwaysInside : IFoulCase
	{
		private CalcInsideBall					insideBalls;		
		
		public AlwaysInside(CalcInsideBall _calcInsideBall)
		{
			insideBalls = _calcInsideBall;
		}
		
		public override void moveStart()
		{
			
		}
		
		public override void moveFinish2()
		{
			if (insideBalls.getBallsInsideCount() == 0)
			{
				int n = Util.random(14, 15);
				this.dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_MIN, n, -1));
			}
		}
		
		public override void setBallType(BallType _ballType)
		{}
		
		public override void endFirstMoveFoul()
		{}
		
		public override void replaceCtrl(IController _ctrl)
		{
		}

		public override void destroy()
		{
			insideBalls = null;
		}
	}
}
