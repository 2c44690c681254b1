/*
 * Judges the black ball going inside. Between moveStart and moveFinish2 it listens to the world
 * for pocketed balls and for the first ball-ball contact. At all times it keeps the pocket last
 * named through the controller. All its fouls have state 2 and black-inside priority.
 */
using Framework;
using Interaction;
using Phys;

namespace Rules
{
	public class BlackInside : IFoulCase
	{
		private IController						ctrl;
		private PhysWorld 						world;
		private CalcInsideBall					calcInside;
		private int 							numFirst;
		private BallType						ballType;
		/// <summary>
		/// A value of "any" accepts every pocket and is kept after moveFinish2, while a named
		/// pocket is cleared after each move.
		/// </summary>
		private string							pocketId = "any";
		private bool							isFirstMove = true;
		
		public BlackInside(PhysWorld _world, CalcInsideBall _calcInside, IController _ctrl)
		{
			world = _world;
			calcInside = _calcInside;
			ctrl = _ctrl;
			ctrl.addEventListener<EventCtrlPocket>(onPocket);
		}
		
		public override void destroy()
		{
			ctrl.removeEventListener<EventCtrlPocket>(onPocket);
			world.removeEventListener<EventBallInside>(onBallInside);
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			world = null;
			calcInside = null;
		}
		
		public override void replaceCtrl(IController _ctrl)
		{
			ctrl.removeEventListener<EventCtrlPocket>(onPocket);
			ctrl = _ctrl;
			ctrl.addEventListener<EventCtrlPocket>(onPocket);
		}
		
		private void onPocket(EventCtrlPocket _ev)
		{
			pocketId = _ev.pocketId;
		}
		
		public override void moveStart()
		{
			numFirst = -1;
			
			world.addEventListener <EventBallInside>(onBallInside);
			world.addEventListener<EventBallBallCollide>(onBallBallCollide);
		}
		
		private void onBallInside(EventBallInside _e)
		{
			if (BallTypes.getBallType(_e.id) == BallType.BALL_BLACK)
			{
				// Checks run in order and stop at the first foul: nothing happens on the first
				// move. After that, desc 6 if the assigned type is not black, 8 for a pocket other
				// than the named one, and 9 if the first ball hit was not 8.
				if (isFirstMove)
				{
					return;
				}
				
				if (ballType != BallType.BALL_BLACK)
				{
					dispatchEvent(new EventRulesFoul(2, FoulPriority.FOUL_PRIORITY_BLACK_INSIDE, 6, _e.id));
					return;
				}
				
				if (_e.id2 != pocketId && pocketId != "any")
				{
					dispatchEvent(new EventRulesFoul(2, FoulPriority.FOUL_PRIORITY_BLACK_INSIDE, 8, _e.id));
					return;
				}
				
				if (numFirst != 8)
				{
					dispatchEvent(new EventRulesFoul(2, FoulPriority.FOUL_PRIORITY_BLACK_INSIDE, 9, 0));
					return;
				}
			}
		}
		
		private void onBallBallCollide(EventBallBallCollide _e)
		{
			if (numFirst == -1)
			{
				// Keeps only the first contact, taking the other ball when id1 is 0.
				numFirst = (_e.id1 == 0)? _e.id2 : _e.id1;
			}
		}
		
		public override void moveFinish2()
		{
			// Both ball 0 and ball 8 inside at the end of the move fouls with desc 7.
			if (calcInside.isBallInside(0) && calcInside.isBallInside(8))
			{
				dispatchEvent(new EventRulesFoul(2, FoulPriority.FOUL_PRIORITY_BLACK_INSIDE, 7, 0));
			}
			
			world.removeEventListener <EventBallInside>(onBallInside);
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			
			if (pocketId != "any")
			{
				pocketId = string.Empty;
			}
		}
		
		public override void setBallType(BallType _ballType)
		{
			this.ballType = _ballType;
		}
		
		public override void endFirstMoveFoul()
		{
			isFirstMove = false;
		}
	}
}
