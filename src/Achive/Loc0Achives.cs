/*
 * Registers one achievement under key 0: three wins in mode 0, with title 10.
 */
using Framework;
using Achive;

namespace Achive
{
	public class Loc0Achives : LocAchives
	{
		public Loc0Achives() : base()
		{
			achiveDescs[0] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN,  3, 10).initMode(0);
		}
	}
}
