/*
 * Command carrying the title id, maximum progress and first rules parameter of a completed
 * achievement, all filled through init.
 */
using Framework;

namespace Achive
{
	public class CmdAchivementComplete : CmdSingleton<CmdAchivementComplete>
	{
		private int	titleId; // for locale
		private int	prgMax;
		private int rulesParam1;
		
		public CmdAchivementComplete()
		{
		}
		
		public static CmdAchivementComplete init(int _titleId, int _prgMax, int _rulesParam1)
		{
			// Reuses the instance that CmdSingleton.get returns, or creates one when that is null,
			// and overwrites all three fields.
			CmdAchivementComplete cmd = CmdSingleton<CmdAchivementComplete>.get()
				?? new CmdAchivementComplete();
			
			cmd.titleId = _titleId;
			cmd.prgMax	= _prgMax;
			cmd.rulesParam1	= _rulesParam1;
			return cmd;
		}
		
		public int getTitleId()
		{
			return titleId;
		}
		
		public int getPrgMax()
		{
			return prgMax;
		}
		
		public int getRulesParam1()
		{
			return rulesParam1;
		}
	}
}
