/*
 * On each turn that begins on the viewer's side, sends the peer a reliable tstart message through
 * the MultyPlayer singleton; incoming CmdMsg2 messages are switched on their command name.
 */
using Bill.Game;
using Framework;

namespace Game
{
	public class MpMove
	{
		public MpMove()
		{
			FW.addCmdListener<CmdNTurnBegins>(onCmdNTurnBegins);
			FW.addCmdListener<CmdMsg2>(onCmdMsg);
		}

		private void onCmdNTurnBegins(CmdNTurnBegins _cmd)
		{
			if(_cmd.getIsTurnOnViewer())
			{
				JSONObject o = new JSONObject();
				o.AddField("cmd", "tstart");
				MultyPlayer.@get().BroadcastRealTimeMessage(o, com.renvoto.gameplus.BROADCAST_TYPE.RELIABLE );
			}
		}
		
		private void onCmdMsg(CmdMsg2 _cmd)
		{
			switch(_cmd.getCmdName())
			{
			case "tstart":
				break;
			}
		}
	}
}
