/*
 * Fills the inherited table with twelve descriptors under keys 0 to 11. Each pairs a rule type
 * with a goal and a title id, and some are narrowed by mode, gadget or cue.
 */
using Framework;
using Achive;

namespace Achive
{
	public class Loc1Achives : LocAchives
	{
		public Loc1Achives() : base()
		{
			achiveDescs[0]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  9);
			
			achiveDescs[1]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SHOOT_SIMPLE,  10,  11);
			achiveDescs[2]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  5,  12);
			
			achiveDescs[3]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  23).initGadgetLine();
			
			achiveDescs[4]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_CASH,  500,  16);
			
			achiveDescs[5]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  2,  8);
			
			achiveDescs[6]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  5,  13).initMode(1);
			
			achiveDescs[7]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  3,  15).initMode(2);
			
			// The fourth initRules argument becomes rulesParam1; how it is read depends on the
			// rule type.
			achiveDescs[8]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE,  5,  44,  2);
			
			// initPropCue(1) also sets rulesParam1 to 1, and EventAchiveProgress then carries that
			// value.
			achiveDescs[9]  = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_PLAY,  3,  17).initPropCue(1);
			
			achiveDescs[10] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SHOOT_SIMPLE,  8, 20,  1);
			
			achiveDescs[11] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  1,  18).initMode(3);
		}
	}
}
