/*
 * Adds one progress per ball in successBalls on each successful shot with no foul, and
 * unsubscribes from the rules on destroy.
 */
namespace Achive
{
	public class BallInsideAchive : GameAchive
	{
		private Rules.IGameRules rules;
		
		public BallInsideAchive(Rules.IGameRules _rules)
		{
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
		}
		
		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(_ev.successState <= 0 || _ev.foulState > 0)
			{
				return;
			}

			increaseProgress(_ev.successBalls.Count);
		}

		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules = null;
		}
	}
}
