/*
 * Command carrying an achievement id and an active flag; init reuses the CmdSingleton instance
 * when get returns one, otherwise creates it, and overwrites both fields.
 */
using Framework;

namespace Achive
{
	public class CmdAchivementDeactivate : CmdSingleton<CmdAchivementDeactivate>
	{
		private int id;
		private bool active;
		
		public CmdAchivementDeactivate()
		{
		}
		
		public static CmdAchivementDeactivate init(int _id, bool _active)
		{
			CmdAchivementDeactivate cmd = CmdSingleton<CmdAchivementDeactivate>.get()
				?? new CmdAchivementDeactivate();
			
			cmd.id = _id;
			cmd.active = _active;
			return cmd;
		}
		
		public int getId()
		{
			return id;
		}
		
		public bool isActive()
		{
			return active;
		}
	}
}
