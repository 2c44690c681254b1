/*
 * Keeps a running count of balls inside across moves and, once it reaches the target, checks
 * points against the needed amount. World events adjust the count for the object's whole life:
 * down one per created ball, up one per foul ball out. The white ball is watched only during a
 * move.
 */
using Framework;
using Interaction;
using Phys;

namespace Rules
{
	public class PointFoul: IFoulCase
	{
		private PhysWorld world;
		private CalcInsideBall insideBalls;
		private int wantedCount;
		private int tBallsInside;
		private bool isWhiteInside;
		private PointCalculation point;
		
		public PointFoul(PhysWorld _world, CalcInsideBall _insideBalls, int _wantedCount, PointCalculation _point)
		{
			point = _point;
			world = _world;
			world.addEventListener<EventBallCreated>(onBallCreated);
			world.addEventListener<EventFoulBallOut>(onFoulBallOut);
			insideBalls = _insideBalls;
			wantedCount = _wantedCount;
			tBallsInside = 0;
		}

		public override void destroy()
		{
			world.removeEventListener<EventBallCreated>(onBallCreated);
			world.removeEventListener<EventFoulBallOut>(onFoulBallOut);
			world.removeEventListener <EventBallInside>(onBallInside);
			
			world = null;
			insideBalls = null;
		}

		public override void moveStart()
		{
			isWhiteInside = false;

			world.addEventListener <EventBallInside>(onBallInside);
		}

		public override void moveFinish2()
		{
			world.removeEventListener <EventBallInside>(onBallInside);
			tBallsInside += insideBalls.getBallsInsideCount();
			// A white ball inside raises the target by one. With wantedCount 5 and the white in, a
			// count of 5 sends only the white foul, while 6 goes on to the points check.
			if ((isWhiteInside && tBallsInside >= (wantedCount + 1)) || (!isWhiteInside && (tBallsInside >= wantedCount)))
			{
				// Uses getPoints when the white went in and calcFinishPoints otherwise; a result
				// below getNeedPoints fouls with state 2 and desc 12.
				int penaltyPoints = isWhiteInside? point.getPoints() : point.calcFinishPoints();
				if (penaltyPoints < point.getNeedPoints())
				{
					dispatchEvent(new EventRulesFoul(2, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 12, -1, new System.Collections.Generic.Dictionary<string, int>{{"get", penaltyPoints}, {"need", point.getNeedPoints()}}));
				}
			}
			else
			{
				if (isWhiteInside)
				{
					dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WHITE_INSIDE, 0, 0));
				}
			}
		}
		
		private void onBallInside(EventBallInside _e)
		{
			if (_e.id == 0)
			{
				isWhiteInside = true;
			}
		}
		
		private void onBallCreated(EventBallCreated _ev)
		{
			tBallsInside--;
		}
		
		private void onFoulBallOut(EventFoulBallOut _ev)
		{
			tBallsInside++;
		}
		
		public override void setBallType(BallType _ballType)
		{}
		
		public override void endFirstMoveFoul()
		{}
		
		public override void replaceCtrl(IController _ctrl)
		{}
	}
}
