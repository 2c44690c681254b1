/*
 * Adds one progress per successful-shot event that has pocketed balls, if ball id 0 also went
 * inside during the same move. The flag clears on each move finish, and no success or foul state
 * is checked.
 */
namespace Achive
{
	public class BallWhiteAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private Phys.PhysWorld world;
		private bool whiteInside;
		
		public BallWhiteAchive(Phys.PhysWorld _world, Rules.IGameRules _rules)
            : base()
		{
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.addEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			
			world = _world;
			world.addEventListener<Phys.EventBallInside>(onBallInside);
		}
		
		private void onEventRulesMovementFinish(Rules.EventRulesMovementFinish _ev)
		{
			whiteInside = false;
		}

		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(!whiteInside)
			{
				return;
			}
			
			// Any number of pocketed balls above zero adds exactly one.
			if(_ev.successBalls.Count > 0)
			{
				increaseProgress(1);
			}
		}
		
		private void onBallInside(Phys.EventBallInside _ev)
		{
			// Only id 0 sets the flag; other balls going inside are ignored.
			if(_ev.id == 0)
			{
				whiteInside = true;
			}
		}

		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules.removeEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			rules = null;
			
			world.removeEventListener<Phys.EventBallInside>(onBallInside);
			world = null;
		}
	}
}
