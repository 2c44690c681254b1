/*
 * Adds one progress on a win event whose userSitLeft flag is set and on a loss event whose flag is
 * clear; the opposite combinations add nothing.
 */
namespace Achive
{
	public class GameWinAchive : GameAchive
	{
		private Rules.IGameRules rules;
		
		public GameWinAchive(Rules.IGameRules _rulesCont)
            : base()
		{
			rules = _rulesCont;
			rules.addEventListener<Rules.EventRulesWin>(onEventRulesWin);
			rules.addEventListener<Rules.EventRulesLoose>(onEventRulesLoose);
		}

		private void onEventRulesWin(Rules.EventRulesWin _ev)
		{
			if(_ev.userSitLeft)
			{
				increaseProgress(1);
			}
		}
		
		private void onEventRulesLoose(Rules.EventRulesLoose _ev)
		{
			if(!_ev.userSitLeft)
			{
				increaseProgress(1);
			}
		}
		
		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesWin>(onEventRulesWin);
			rules.removeEventListener<Rules.EventRulesLoose>(onEventRulesLoose);
			
			rules = null;
		}
	}
}
