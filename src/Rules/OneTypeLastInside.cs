/*
 * At the end of each move, fouls with state 1 and desc 206 when the opponent type's inside count
 * from the TypeBallCalculator equals wantedCountOpponent. It uses no event listeners.
 */
using Framework;
using Interaction;
using Phys;

namespace Rules
{
	public class OneTypeLastInside : IFoulCase
	{
		private TypeBallCalculator				typeCalc;
		private int 							wantedCountOpponent;
		private BallType 						ballType = BallType.BALL_NONE;
		
		public OneTypeLastInside(TypeBallCalculator _typeCalc, int _wantedCountOpponent)
		{
			typeCalc = _typeCalc;
			wantedCountOpponent = _wantedCountOpponent;
		}
		
		public override void setBallType(BallType _ballType)
		{
			ballType = _ballType;
		}
		
		public override void moveFinish2()
		{
			// Uses exact equality: with wantedCountOpponent 7 and solid assigned, seven stripes
			// inside fouls but eight does not. With no type assigned, neither check runs.
			if (ballType == BallType.BALL_SOLID && typeCalc.getInsideBalls(BallType.BALL_STRIPE) == wantedCountOpponent)
			{
				dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 206, 0));
			}
			if (ballType == BallType.BALL_STRIPE && typeCalc.getInsideBalls(BallType.BALL_SOLID) == wantedCountOpponent)
			{
				dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 206, 0));
			}
		}
		
		public override void replaceCtrl(IController _ctrl)
		{
			
		}
		
		public override void moveStart()
		{}
		
		public override void endFirstMoveFoul()
		{}

		public override void destroy()
		{
			typeCalc = null;
		}
	}
}
