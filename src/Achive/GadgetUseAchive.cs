/*
 * Adds one progress for each CmdNGadgetActivateRequest command, and removes that listener on
 * destroy.
 */
using Framework;
using Bill.Game;

namespace Achive
{
	public class GadgetUseAchive : GameAchive
	{
		public GadgetUseAchive()
		{
			FW.addCmdListener<CmdNGadgetActivateRequest>(onGadget);
		}
		
		public override void destroy()
		{
			FW.removeCmdListener<CmdNGadgetActivateRequest>(onGadget);
		}
		
		private void onGadget(CmdNGadgetActivateRequest _ev)
		{
			increaseProgress(1);
		}
	}
}
