/*
 * Adds one progress per successful, foul-free shot unless exactly one ball was pocketed and it is
 * the ball recorded from the first ball-to-ball hit of that move. The recorded id goes back to -1
 * when movement finishes.
 */
namespace Achive
{
	public class BallOtherBallAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private Phys.PhysWorld world;
		/// <summary>
		/// -1 means no ball-ball hit has been recorded yet in the current move.
		/// </summary>
		private int firstBallCollide = -1;
		
		public BallOtherBallAchive(Phys.PhysWorld _world, Rules.IGameRules _rules)
            : base()
		{
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.addEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			
			world = _world;
			world.addEventListener<Phys.EventBallBallCollide>(onBallBallCollide);
		}
		
		private void onBallBallCollide(Phys.EventBallBallCollide _ev)
		{
			if(_ev.state != Phys.PhysState.PHYS_STATE_HIT)
			{
				return;
			}
			if(firstBallCollide == -1)
			{
				// If id1 is 0 the other id, id2, is stored; otherwise id1 is stored.
				firstBallCollide = _ev.id1 == 0 ? _ev.id2 : _ev.id1;
			}
		}
		
		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(_ev.successState <= 0 || _ev.foulState > 0)
			{
				return;
			}

			// For example, if ball 5 was hit first and only ball 5 was pocketed, nothing is added;
			// if balls 5 and 3 were pocketed, one is added.
			if(_ev.successBalls.Count == 1 && 
                _ev.successBalls.ContainsKey(firstBallCollide))
			{
				return;
			}

			increaseProgress(1);
		}
		
		private void onEventRulesMovementFinish(Rules.EventRulesMovementFinish _ev)
		{
			firstBallCollide = -1;
		}
		
		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.removeEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			rules = null;
			
			world.removeEventListener<Phys.EventBallBallCollide>(onBallBallCollide);
			world = null;
		}
		
	}
}
