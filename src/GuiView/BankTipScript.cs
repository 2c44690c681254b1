/*
 * While the player's total rating is 5 or less, waits for a rank of level 3 or higher and then
 * shows the bank tip until the bank is opened. Buying property that lifts the rating above 5 drops
 * all listeners and hides the tip.
 */
using Bill.Game;
using Bill.Ui;
using Framework;
using UnityEngine;

namespace GuiView
{
	public class BankTipScript
	{
		public BankTipScript ()
		{
			// Players already above a rating of 5 never get the tip, because no listeners are
			// added.
			if (GameProps.getRatingTotal () > 5)
				return;
			FW.addCmdListener<CmdRank> (onCmdRank);
			FW.addCmdListener<CmdPropertyBuyed> (onCmdPropertyBuyed);
		}

		private void onCmdRank (CmdRank _cmd)
		{
			if (_cmd.getLevel () >= 3) {
				FW.removeCmdListener<CmdRank> (onCmdRank);
				BankTipGui.show();
				FW.addCmdListener<CmdBankOpen> (onCmdBankOpen);
			}
		}
		
		private void onCmdBankOpen (CmdBankOpen _cmd)
		{
			destroy ();
		}

		private void onCmdPropertyBuyed (CmdPropertyBuyed _cmd)
		{
			if (GameProps.getRatingTotal () > 5)
				destroy ();
		}

		private void destroy ()
		{
			FW.removeCmdListener<CmdRank> (onCmdRank);
			FW.removeCmdListener<CmdPropertyBuyed> (onCmdPropertyBuyed);
			FW.removeCmdListener<CmdBankOpen> (onCmdBankOpen);
			BankTipGui.hide();
		}
	}
}
