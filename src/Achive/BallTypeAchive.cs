/*
 * Adds one progress for each ball in successBalls whose type from BallTypes.getBallType equals the
 * configured type; no success or foul state is checked.
 */
namespace Achive
{
	public class BallTypeAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private Rules.BallType type;
		
		public BallTypeAchive(Phys.PhysWorld _world, Rules.IGameRules _rules, Rules.BallType _type)
            : base()
		{
			type = _type;
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
		}
		
		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			foreach(var ball in _ev.successBalls)
			{
				int bid = ball.Key;
				if(Rules.BallTypes.getBallType(bid) == type)
				{
					increaseProgress(1);
				}
			}
		}

		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules = null;
		}
	}
}
