/*
 * Requires that, after a move's first ball-ball contact, some ball hits a wall or goes inside;
 * events before that contact are ignored. On the first move it instead requires a ball inside or
 * at least three different balls on walls, and fouls with desc 205 otherwise. Later moves with no
 * wall or pocket after contact foul with desc 201. Both fouls have state 1.
 */
using System;
using System.Collections.Generic;
using Framework;
using Interaction;
using Phys;

namespace Rules
{
	public class NeedWallFoul : IFoulCase
	{
		private PhysWorld 						world;
		private bool							isBwCollide;
		private int 							numFirst;
		private bool							isBallInside;
		/// <summary>
		/// Ids of the balls that hit a wall after the first contact; using them as keys makes
		/// repeat hits count once.
		/// </summary>
		private Dictionary<int, bool>			collideBalls; 
		/// <summary>
		/// Set by the constructor and cleared by endFirstMoveFoul.
		/// </summary>
		private bool							isFirstMove;
		
		public NeedWallFoul(PhysWorld _world, bool firstShoot)
		{
			isFirstMove = firstShoot;
			world = _world;
			collideBalls = new Dictionary<int, bool>();
		}
		
		public override void destroy()
		{
			world.removeEventListener <EventBallInside>(onBallInside);
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			world.removeEventListener<EventBallWallCollide>(onBallWallCollide);
			world = null;
		}
		
		public override void moveStart()
		{
			numFirst = -1;
			isBwCollide = false;
			collideBalls.Clear();
			isBallInside = false;
			
			world.addEventListener <EventBallInside>(onBallInside);
			world.addEventListener<EventBallBallCollide>(onBallBallCollide);
			world.addEventListener<EventBallWallCollide>(onBallWallCollide);
		}
		
		public override void moveFinish2()
		{
			world.removeEventListener <EventBallInside>(onBallInside);
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			world.removeEventListener<EventBallWallCollide>(onBallWallCollide);
			
			// On a first move with nothing inside, balls 3 and 5 each hitting walls twice give a
			// count of 2, so the foul is raised.
			if (isFirstMove && !isBallInside && collideBalls.Count < 3)
			{
				dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 205, -1));
			}
			
			if (!isBwCollide && !isFirstMove)
			{
				dispatchEvent(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_WRONG_COLLIDE, 201, -1));
			}
		}
		
		private void onBallBallCollide(EventBallBallCollide _e)
		{
			if (numFirst == -1)
			{
				numFirst = (_e.id1 == 0)? _e.id2 : _e.id1;
			}
		}
		
		private void onBallWallCollide(EventBallWallCollide _e)
		{
			if (numFirst != -1)			
			{
				isBwCollide = true;
				if (collideBalls.ContainsKey(_e.id) == false)
				{
					collideBalls.Add(_e.id, true);
				}
			}
		}
		
		private void onBallInside(EventBallInside _e)
		{
			if (numFirst != -1)			
			{
				// A ball going inside also counts as the required wall contact.
				isBwCollide = true;
				isBallInside = true;
			}
		}
		
		public override void replaceCtrl(IController _ctrl)
		{
		}
		
		public override void setBallType(BallType _ballType)
		{}
		
		public override void endFirstMoveFoul()
		{
			isFirstMove = false;
		}
	}
}
