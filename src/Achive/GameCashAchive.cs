/*
 * Two win-triggered achievements that query a bonus: on each win they dispatch a CmdBonusValue and
 * read getBonusReward from it afterwards. GameCashAchive adds its fixed reward plus the bonus, and
 * GameCashBonusAchive adds the bonus alone.
 */
namespace Achive
{
	public class GameCashAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private int reward;
		
		public GameCashAchive(Rules.IGameRules _rules, int _reward)
            : base()
		{
			rules = _rules;
			rules.addEventListener<Rules.EventRulesWin>(onEventRulesWin);
            reward = _reward;
		}
	
		private void onEventRulesWin(Rules.EventRulesWin _ev)
		{
			GuiView.CmdBonusValue cmdBonus = GuiView.CmdBonusValue.init();
			Framework.FW.dispatchCmd(cmdBonus);
			
			// For example, a reward of 100 and a bonus of 20 add 120.
			increaseProgress(reward + cmdBonus.getBonusReward());
		}

		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesWin>(onEventRulesWin);
			rules = null;
		}
	}

    public class GameCashBonusAchive : GameAchive
    {
        private Rules.IGameRules rules;

        public GameCashBonusAchive(Rules.IGameRules _rules, int _reward)
            : base()
        {
            rules = _rules;
            rules.addEventListener<Rules.EventRulesWin>(onEventRulesWin);
        }

        private void onEventRulesWin(Rules.EventRulesWin _ev)
        {
            GuiView.CmdBonusValue cmdBonus = GuiView.CmdBonusValue.init();
            Framework.FW.dispatchCmd(cmdBonus);

            increaseProgress(cmdBonus.getBonusReward());
        }

        public override void destroy()
        {
            rules.removeEventListener<Rules.EventRulesWin>(onEventRulesWin);
            rules = null;
        }
    }
}
