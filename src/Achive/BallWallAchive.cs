/*
 * Both achievements count pocketed balls on successful, foul-free shots, but only when enough wall
 * contacts happened before the first ball-ball collision of the move. Each keeps per-move counters
 * that a move-finish event resets. Ball2WallAchive needs at least two contacts and counts every
 * collision event, while BallWallAchive needs needNumCollide contacts and counts only events in
 * the hit state.
 */
namespace Achive
{
	public class Ball2WallAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private Phys.PhysWorld world;
		/// <summary>
		/// Wall contacts seen before any ball-ball collision in the current move.
		/// </summary>
		private int wallCollide;
		private bool ballCollide;
		
		public Ball2WallAchive(Phys.PhysWorld _world, Rules.IGameRules _rules)
            : base()
		{
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.addEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			
			world = _world;
			world.addEventListener<Phys.EventBallWallCollide>(onBallWallCollide);
			world.addEventListener<Phys.EventBallBallCollide>(onBallBallCollide);
		}
		
		private void onEventRulesMovementFinish(Rules.EventRulesMovementFinish _ev)
		{
			ballCollide = false;
			wallCollide = 0;
		}
		
		private void onBallWallCollide(Phys.EventBallWallCollide _ev)
		{
			// Once a ball-ball collision has occurred, later wall contacts no longer count.
			if(!ballCollide)
			{
				wallCollide++;
			}
		}
		
		private void onBallBallCollide(Phys.EventBallBallCollide _ev)
		{
			ballCollide = true;
		}

		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(_ev.successState <= 0 || _ev.foulState > 0)
			{
				return;
			}
			
			// Two wall contacts followed by a two-ball pot add 2; a single contact adds nothing.
			if(wallCollide < 2)
			{
				return;
			}
				
			increaseProgress(_ev.successBalls.Count);
		}

		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.removeEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			rules = null;
			
			world.removeEventListener<Phys.EventBallWallCollide>(onBallWallCollide);
			world.removeEventListener<Phys.EventBallBallCollide>(onBallBallCollide);
			world = null;
		}
	}

	public class BallWallAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private Phys.PhysWorld world;
		private int wallCollide;
		private bool ballCollide;
		/// <summary>
		/// Minimum number of wall contacts before the first ball hit; defaults to 1.
		/// </summary>
		private int needNumCollide;
		
		public BallWallAchive(Phys.PhysWorld _world, Rules.IGameRules _rules, int _numCollide = 1)
            : base()
		{
			needNumCollide = _numCollide;
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.addEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			
			world = _world;
			world.addEventListener<Phys.EventBallWallCollide>(onBallWallCollide);
			world.addEventListener<Phys.EventBallBallCollide>(onBallBallCollide);
		}
		
		private void onEventRulesMovementFinish(Rules.EventRulesMovementFinish _ev)
		{
			ballCollide = false;
			wallCollide = 0;
		}
		
		private void onBallWallCollide(Phys.EventBallWallCollide _ev)
		{
			// Only hit-state events are counted.
			if(_ev.state != Phys.PhysState.PHYS_STATE_HIT)
			{
				return;
			}
			if(!ballCollide)
			{
				wallCollide++;
			}
		}
		
		private void onBallBallCollide(Phys.EventBallBallCollide _ev)
		{
			if(_ev.state != Phys.PhysState.PHYS_STATE_HIT)
			{
				return;
			}

			ballCollide = true;
		}

		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(_ev.successState <= 0 || _ev.foulState > 0)
			{
				return;
			}
			
			// With needNumCollide at 3, the sequence wall, wall, ball, wall leaves wallCollide at
			// 2, so nothing is added.
			if(wallCollide < needNumCollide)
			{
				return;
			}
				
			increaseProgress(_ev.successBalls.Count);
		}
		
		/// <summary>
		/// Unsubscribes all four handlers and drops both references.
		/// </summary>
		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.removeEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			rules = null;
			
			world.removeEventListener<Phys.EventBallWallCollide>(onBallWallCollide);
			world.removeEventListener<Phys.EventBallBallCollide>(onBallBallCollide);
			world = null;
		}
	}
}
