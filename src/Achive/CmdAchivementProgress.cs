/*
 * Command carrying an achievement id and a progress change; init reuses the CmdSingleton instance
 * or makes a new one when get returns null, then sets both fields.
 */
using Framework;

namespace Achive
{
	public class CmdAchivementProgress : CmdSingleton<CmdAchivementProgress>
	{
		private int		id;
		private int		dprg;
		
		public CmdAchivementProgress()
		{
		}
		
		public static CmdAchivementProgress init(int _id, int _dprg)
		{
			CmdAchivementProgress cmd = CmdSingleton<CmdAchivementProgress>.get()
				?? new CmdAchivementProgress();
			
			cmd.id   = _id;
			cmd.dprg = _dprg;
			return cmd;
		}
		
		public int getId()
		{
			return id;
		}
		
		public int getProgressChange()
		{
			return dprg;
		}
	}
}
