/*
 * Fills the inherited table with eighteen descriptors under keys 0 to 17. It raises several goals
 * seen in earlier Loc classes, such as 3000 points in mode 4 and 5000 cash.
 */
using Framework;
using Achive;

namespace Achive
{
	public class Loc4Achives : LocAchives
	{
		public Loc4Achives() : base()
		{
			// initPropCue(5) sets both cueId and rulesParam1 to 5, replacing the -1 that initRules
			// left in rulesParam1.
			achiveDescs[ 0] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  5,  17).initPropCue(5);
			
			achiveDescs[ 1] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  10,  71).initMode(0);
			
			achiveDescs[ 2] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WALL2_INSIDE,  1,  72);
			
			achiveDescs[ 3] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_DOUBLE2_INSIDE,  5,  73);
			
			achiveDescs[ 4] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_POINTS,  3000,  30).initMode(4);
			
			achiveDescs[ 5] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_TRIPLE_INSIDE,  1,  74);
			
			// Uses the same rule and title as Loc2's key 3, but with goal 5 and rulesParam1 300
			// instead of 1 and 150.
			achiveDescs[ 6] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_POINTS_GAME,  5,  33,  300).initMode(4);
			
			achiveDescs[ 7] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SERIES_SHOT,  1,  42,  7);
			
			achiveDescs[ 8] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  75).initGadgetTime();
			
			// Selects the weak shot type, where Loc2's key 2 uses the strong one for the same
			// rule.
			achiveDescs[ 9] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  5,  76).initShootForce(AchiveShootType.ACHIVE_SHOOT_WEAK);
			
			achiveDescs[10] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SERIES_SHOT,  5,  51,  3);
			
			achiveDescs[11] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  3,  77).initComplex(2);
			
			achiveDescs[12] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_CASH,  5000,  16);
			
			achiveDescs[13] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  20,  78).initPropBalls(2);
			
			achiveDescs[14] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  79).initGadgetTwo();
			
			achiveDescs[15] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  3,  15).initMode(2);
			
			achiveDescs[16] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  5,  81).initPropTable(3);
			
			// As in Loc2 and Loc3, the last entry requires one win in mode 3, here restricted to
			// location 4.
			achiveDescs[17] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  1,  82).initMode(3).initLocation(4);
		}
	}
}
