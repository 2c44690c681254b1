/*
 * Fills the inherited table with seventeen descriptors under keys 0 to 16. Several reuse rules and
 * title ids from Loc1 with larger goals, such as a cash goal of 2000 where Loc1 uses 500.
 */
using Framework;
using Achive;

namespace Achive
{
	public class Loc2Achives : LocAchives
	{
		public Loc2Achives() : base()
		{
			achiveDescs[0]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_POINTS,  1000,  30).initMode(4);
			
			achiveDescs[ 1] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_DOUBLE_INSIDE, 5, 31);
			
			achiveDescs[ 2] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE, 10, 32).initShootForce(AchiveShootType.ACHIVE_SHOOT_STRONG);
			
			// Here prgMax is 1 and rulesParam1 is 150. A single progress step of at least 1
			// completes the achievement, and the 150 reaches listeners only through rulesParam1.
			achiveDescs[3]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_POINTS_GAME,  1,  33,  150).initMode(4);
			
			achiveDescs[4]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_ONE_SERIES_WIN,  5,  34,  1);
			
			achiveDescs[5]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  3,  10).initMode(0);
			
			achiveDescs[6]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SHOOT_SPIN,  5,  21);
			
			achiveDescs[7]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  10,  24).initMode(2);
			
			achiveDescs[8]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_CASH,  2000,  16);
			
			achiveDescs[9]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  47).initGadgetSpin();
			
			achiveDescs[10] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  5,  38).initPropCue(2);
			
			achiveDescs[11] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  25,  37).initPropBalls(1);
			
			achiveDescs[12] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_CASH_BONUS,  200,  46);
			
			achiveDescs[13] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SERIES_SHOT,  1,  42,  5);
			
			achiveDescs[14] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  3,  43).initLocation(1);
			
			achiveDescs[15] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  10,  19, 1);
			
			// Chains two restrictions on one descriptor, setting both mode 3 and location 2.
			achiveDescs[16] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  1,  45).initMode(3).initLocation(2);
		}
	}
}
