/*
 * Fills the inherited table with nineteen descriptors under keys 0 to 18. It mixes plain rule
 * goals with restrictions by table, gadget, mode, complexity and location.
 */
using Framework;
using Achive;

namespace Achive
{
	public class Loc3Achives : LocAchives
	{
		public Loc3Achives() : base()
		{
			// This entry uses the series-shot rule with goal 5 and rulesParam1 2 under title 51.
			// Key 2 repeats Loc2's key 13 exactly: goal 1, title 42, rulesParam1 5.
			achiveDescs[  0] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SERIES_SHOT,  5,  51,  2);
			
			achiveDescs[  1] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  62).initPropTable(1);
			
			achiveDescs[  2] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SERIES_SHOT,  1,  42,  5);
			
			achiveDescs[  3] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_CASH,  3000,  16);
			
			achiveDescs[  4] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  40).initGadgetSuper();
			
			achiveDescs[  5] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_BALL_OTHER_INSIDE,  8,  50);
			
			achiveDescs[  6] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_BALL_SPIN,  10,  53);
			
			achiveDescs[  7] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WALL_INSIDE,  3,  39);
			
			achiveDescs[  8] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_POINTS,  2000,  30).initMode(4);
			
			achiveDescs[  9] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_DOUBLE_INSIDE,  5,  31);
			
			achiveDescs[ 10] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_POINTS_SHOT,  5,  56,  50).initMode(4);
			
			achiveDescs[ 11] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WHITE_INSIDE,  1,  61);
			
			achiveDescs[ 12] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_GADGET_USE,  5,  57);
			
			achiveDescs[ 13] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_BALL_ODDS,  1,  59, 2);
			
			achiveDescs[ 14] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_STRIPE_INSIDE,  10,  58);
			
			achiveDescs[ 15] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_OPPONENT_BALL,  1,  60);
			
			// initComplex sets complex to 1 on top of the win rule; under the default -1 no
			// complexity restriction is recorded.
			achiveDescs[ 16] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  3,  55).initComplex(1);
			
			// initGadgetNot only sets the needGadgetNot flag, leaving the rule and goal as
			// initRules set them.
			achiveDescs[ 17] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  5,  54).initGadgetNot();
			
			achiveDescs[ 18] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  1,  63).initMode(3).initLocation(3);
		}
	}
}
