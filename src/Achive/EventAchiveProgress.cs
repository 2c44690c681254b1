/*
 * Carries one progress change from AchiveBase to its listeners: the new total, the change, the
 * goal, whether the total has reached the goal, the title id and the first rule parameter.
 */
using Framework;

namespace Achive
{
	public class EventAchiveProgress
	{
		public int achiveId;
		public int titleId;
		public int prg;
		public int dPrg;
		public int prgMax;
		public bool complete;
		public int rulesParam1;


		public EventAchiveProgress(int _achiveId, int _titleId, int _prg, int _dPrg, int _prgMax, bool _complete, int _rulesParam1)
		{
			achiveId = _achiveId;
			titleId = _titleId;
			prg = _prg;
			dPrg = _dPrg;
			prgMax = _prgMax;
			complete = _complete;
			rulesParam1 = _rulesParam1;
		}
	}
}
