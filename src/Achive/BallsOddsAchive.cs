/*
 * Adds one progress on a win when oppBallsMax minus oppBalls reaches needDelta. The two values
 * come from CmdNQuestStateChanged commands and are chosen by quest state and position. The
 * vwrBallType set from CmdNVwrBallTypeChanged decides which position is read in STATE_8KA.
 */
namespace Achive
{
	public class BallsOddsAchive : GameAchive
	{
		private Rules.IGameRules rules;
        private Bill.Game.BallType vwrBallType;
        private int oppBalls;
        private int oppBallsMax;
        private int needDelta;

		public BallsOddsAchive(Rules.IGameRules _rules, int _needDelta)
            : base()
        {
			needDelta = _needDelta;
			rules = _rules;
            rules.addEventListener<Rules.EventRulesWin>(onEventRulesWin);

			Framework.FW.addCmdListener<Bill.Game.CmdNQuestStateChanged>(
                onCmdNQuestStateChanged);
            Framework.FW.addCmdListener<Bill.Game.CmdNVwrBallTypeChanged>(
                onCmdNVwrBallTypeChanged);
        }

        private void onCmdNQuestStateChanged(Bill.Game.CmdNQuestStateChanged _cmd)
        {
            if(_cmd.getState() == Rules.QuestInfoType.STATE_VS)
            {
                // In STATE_VS, any position other than left updates the stored values.
                if(_cmd.getPos() != "left")
                {
                    oppBalls = _cmd.getN();
                    oppBallsMax = _cmd.getMax();
                }
            }
            else if(_cmd.getState() == Rules.QuestInfoType.STATE_8KA)
            {
                // In STATE_8KA, the stripe entry is used when vwrBallType is MONOCHROMATIC and the
                // solid entry when it is DICHROMATIC; any other combination leaves the stored
                // values unchanged.
                if((_cmd.getPos() == "stripe" && vwrBallType == Bill.Game.BallType.MONOCHROMATIC) ||
                   (_cmd.getPos() == "solid" && vwrBallType == Bill.Game.BallType.DICHROMATIC))
                {
                    oppBalls = _cmd.getN();
                    oppBallsMax = _cmd.getMax();
                }
            }
        }
        
        private void onCmdNVwrBallTypeChanged(Bill.Game.CmdNVwrBallTypeChanged _cmd)
        {
            vwrBallType = _cmd.getBallType();
        }

        private void onEventRulesWin(Rules.EventRulesWin _ev)
		{
            // With max 7, value 2 and needDelta 5, the difference 7 - 2 = 5 passes; with value 3
            // it fails. Both fields start at 0, so if no state command has arrived the difference
            // is 0.
            if(oppBallsMax - oppBalls >= needDelta)
            {
                increaseProgress(1);
            }
		}

		public override void destroy()
		{
            Framework.FW.removeCmdListener<Bill.Game.CmdNQuestStateChanged>(
                onCmdNQuestStateChanged);
            Framework.FW.removeCmdListener<Bill.Game.CmdNVwrBallTypeChanged>(
                onCmdNVwrBallTypeChanged);
            rules.removeEventListener<Rules.EventRulesWin>(onEventRulesWin);
			rules = null;
		}
	}
}
