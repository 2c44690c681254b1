/*
 * Adds one progress per pocketed ball on successful, foul-free shots, counting only pockets p2 and
 * p5 when central is set and only the other pockets otherwise.
 */
using System.Collections.Generic;

namespace Achive
{
	public class BallPartPocketAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private	bool central;
		
		public BallPartPocketAchive(Rules.IGameRules _rules, bool _central)
            : base()
		{
			central = _central;
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
		}
		
		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(_ev.successState <= 0 || _ev.foulState > 0)
			{
				return;
			}

			int num = 0;
			foreach(KeyValuePair<int, string> ball in _ev.successBalls)
			{
				string pocket = ball.Value;
				if(central && (pocket == "p2" || pocket == "p5"))
				{
					++num;
				}

				if(!central && pocket != "p2" && pocket != "p5")
				{
					++num;
				}
			}
			
			// With central set, balls in p2, p5 and p1 add 2; with it unset the same shot adds 1;
			// a shot with no matching pocket passes 0.
			increaseProgress(num);
		}
		
		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules = null;
		}
	}
}
