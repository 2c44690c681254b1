/*
 * Reports a viewer timeout to the peer as a reliable loose message with reason time_out, and turns
 * a received loose message into CmdOppTimeOut, so each side learns when the other reported a
 * timeout.
 */
using Framework;
using Test;

namespace Game
{
	public class MpTimeout
	{
		public MpTimeout()
		{
			FW.addCmdListener<CmdMsg2>(onCmdMsg);
			FW.addCmdListener<CmdVwrTimeOut>(onVwrTimeOut);
		}

		private void onCmdMsg(CmdMsg2 _cmd)
		{
			switch(_cmd.getCmdName())
			{
			case "loose":
				FW.dispatchCmd(CmdTestText.init("MpTimeout__CmdOppTimeOut", -1));
				FW.dispatchCmd(CmdOppTimeOut.init());
				break;
			}
		}

		private void onVwrTimeOut(CmdVwrTimeOut _cmd)
		{
			FW.dispatchCmd(CmdTestText.init("MpTimeout::onVwrTimeOut", -1));
			
			JSONObject o = new JSONObject();
			o.AddField("cmd", "loose");
			o.AddField("reason", "time_out");

			MultyPlayer.@get().BroadcastRealTimeMessage(o, com.renvoto.gameplus.BROADCAST_TYPE.RELIABLE );
		}
	}
}
