/*
 * Tracks whether the viewer and the opponent are ready; whichever side's ready signal arrives
 * second calls MpStarted.startByReady. A ready viewer is always announced with a reliable ready
 * message, and a start1p1 message or a local CmdGet1P1Extra starts the game at once without
 * waiting.
 */
using Framework;

namespace Game
{
	public class MpReady
	{
		private static MpReady singleton;
		private bool isVwrReady;
		private bool isOppReady;

		public MpReady()
		{
			singleton = singleton==null? this : singleton;
			FW.addCmdListener<CmdVwrReady>(onVwrReady);
			FW.addCmdListener<CmdGet1P1Extra>(onCmdGet1P1Extra);
			FW.addCmdListener<CmdMsg2>(onCmdMsg);
			
			// When startGame dispatches CmdGameModeStartReq, this listener clears both flags; a
			// room disconnect does the same.
			FW.addCmdListener<Bill.Game.CmdGameModeStartReq>(
				(_cmd) =>{
					this.unready();
				});
			FW.addCmdListener<CmdRoomDisconnected>(
				(_cmd) =>{
					this.unready();
				});
		}
		
		public static MpReady @get()
		{
			return singleton;
		}
		
		private void onCmdMsg(CmdMsg2 _cmd)
		{
			switch(_cmd.getCmdName())
			{
			case "ready":
			{
				FW.dispatchCmd(CmdOppReady.init(true));
				this.isOppReady = true;
				if(this.isVwrReady)
				{
					MpStarted.@get().startByReady();
				}
				break;
			}
			case "start1p1":
				MpStarted.@get().startByReady();
				break;
			}
		}
		
		private void onVwrReady(CmdVwrReady _cmd)
		{
			if(!_cmd.isReady)
				return;

			this.isVwrReady = true;

			if(this.isOppReady)
			{
				MpStarted.@get().startByReady();
			}

			{
				JSONObject o = new JSONObject();
				o.AddField("cmd", "ready");
				MultyPlayer.@get().BroadcastRealTimeMessage(o, com.renvoto.gameplus.BROADCAST_TYPE.RELIABLE );
			}
		}

		private void onCmdGet1P1Extra(CmdGet1P1Extra _cmd)
		{
			MpStarted.@get().startByReady();

			{
				JSONObject o = new JSONObject();
				o.AddField("cmd", "start1p1");
				MultyPlayer.@get().BroadcastRealTimeMessage(o, com.renvoto.gameplus.BROADCAST_TYPE.RELIABLE );
			}
		}

		private void unready()
		{
			FW.dispatchCmd(CmdOppReady.init(false));
			// onVwrReady returns at once for this false command, so it neither sets the flag nor
			// broadcasts.
			FW.dispatchCmd(CmdVwrReady.init(false));
			this.isVwrReady = false;
			this.isOppReady = false;
		}
	}
}
