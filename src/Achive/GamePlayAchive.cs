/*
 * Adds one progress for each win event and each loss event from the rules, and unsubscribes from
 * both on destroy.
 */
namespace Achive
{
	public class GamePlayAchive : GameAchive
	{
		private Rules.IGameRules rules;
		
		public GamePlayAchive(Rules.IGameRules _rules)
            : base()
		{
			rules = _rules;
			rules.addEventListener<Rules.EventRulesLoose>(onEventRulesLoose);
			rules.addEventListener<Rules.EventRulesWin>(onEventRulesWin);
		}

		private void onEventRulesLoose(Rules.EventRulesLoose _ev)
		{
			increaseProgress(1);
		}
		
		private void onEventRulesWin(Rules.EventRulesWin _ev)
		{
			increaseProgress(1);
		}

		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesLoose>(onEventRulesLoose);
			rules.removeEventListener<Rules.EventRulesWin>(onEventRulesWin);
			
			rules = null;
		}
	}
}
