/*
 * Decides when a real-time match starts and who moves first. On room connection it opens the MpMsg
 * session and sends an info message with a time-based rand0. When the peer's info arrives, the two
 * rand0 values set the move order and the game start request. It also starts games through
 * startByReady, and it resets its started flags when a game ends or the game returns to the lobby.
 */
using Bill.Game;
using Framework;
using Test;

namespace Game
{
	public class MpStarted
	{
		private static MpStarted singleton;
		private int locationId = 1;
		private bool vwrGameStarted;
		private bool oppGameStarted;
		private bool isGameStarted;

		private int socket;
		public MpStarted()
		{
			singleton = singleton==null? this : singleton;
			
			FW.addCmdListener<CmdRoomConnected>(onRoomConnected);
			FW.addCmdListener<CmdQGameStateSet>(onCmdQGameStateSet);
			FW.addCmdListener<CmdMsg2>(onCmdMsg);
			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
			FW.addCmdListener<CmdRoomDisconnected>(onCmdRoomDisconnected);
		}
		
		public static MpStarted @get()
		{
			return singleton;
		}
		
		public static bool isVwrGameStarted()
		{
			return singleton.vwrGameStarted;
		}
		
		public static bool isOppGameStarted()
		{
			return singleton.oppGameStarted;
		}
		
		private void onRoomConnected(CmdRoomConnected _cmd)
		{
			this.locationId = _cmd.getRoomId();
			this.socket = _cmd.getSocketId();
			FW.dispatchCmd(CmdTestText.init("MpStarted::onRoomConnected locationId:"+this.locationId, -1));

			MultyPlayer.@get().StartRealTimeSession(true);
			this.vwrGameStarted = true;
			this.sendFirstInfo();
		}
		
		/// <summary>
		/// Seconds from FW.getTimeSecs, truncated to int, so two peers that connect in the same
		/// second can get equal values.
		/// </summary>
		private int rand0;
		private void sendFirstInfo()
		{
			this.rand0 = (int)(FW.getTimeSecs());
			JSONObject o = new JSONObject();
			o.AddField("cmd", "info");
			o.AddField("cueId", GameProps.getSelected<GamePropertyCue>().getID().ToString());
			o.AddField("flagId", FlagsPlus.@get().getViewerFlag());
			o.AddField("rand0", this.rand0.ToString() );
			string qid = SocialScript.@get().getQID();
			if(qid!=string.Empty)
				o.AddField("qid", qid);
			
			MultyPlayer.@get().BroadcastRealTimeMessage(o, com.renvoto.gameplus.BROADCAST_TYPE.RELIABLE );
		}
		
		private bool vwrMoveFirst;
		private void onCmdMsg(CmdMsg2 _cmd)
		{
			JSONObject json = _cmd.getMsg();
			switch(_cmd.getCmdName())
			{
			case "info":
			{
				int peerRand0 = System.Convert.ToInt32(json.GetField("rand0").str);
				// Equal values cannot order the players, so this info message is dropped and a new
				// one is sent with rand0 read again from the clock.
				if(peerRand0 == this.rand0)
				{
					this.sendFirstInfo();
					break;
				}
				this.oppGameStarted = true;
				// startGame flips this flag, so the side with the larger rand0 ends up moving
				// first. Example: rand0 100 against 200 sets true, passes 100, then flips to
				// false; the peer, holding 200, sets false, passes 100 and flips to true. Both
				// sides pass the smaller value.
				this.vwrMoveFirst = (this.rand0 < peerRand0);
				FW.dispatchCmd(CmdTestText.init("MpStarted::onCmdMsg info__ "+ this.vwrMoveFirst, -1));
				this.startGame(this.vwrMoveFirst? this.rand0 : peerRand0);
				
				string oppflagId = string.Empty;
				if(json.HasField("flagId"))
					oppflagId = json.GetField("flagId").str;
				FW.dispatchCmd(CmdFlagChanged.init(oppflagId, false) );
				
				string qid = string.Empty;
				if(json.HasField("qid"))
					qid = json.GetField("qid").str;
				else
					qid = GpMpClient.lastOppQid;
				if(qid != string.Empty)
					FW.dispatchCmd(CmdQidLoaded.init(qid, "opponent", false));
			}
				break;
			case "gstart":
				this.oppGameStarted = true;
				break;
			}
		}

		public void startByReady()
		{
			this.vwrGameStarted = true;
			this.startGame(-1);

			JSONObject o = new JSONObject();
			o.AddField("cmd", "gstart");
			MultyPlayer.@get().BroadcastRealTimeMessage(o, com.renvoto.gameplus.BROADCAST_TYPE.RELIABLE );
		}

		private void startGame(int _rand0)
		{
			this.isGameStarted = true;
			// Flipped on every call, so successive starts through startByReady alternate the
			// move-first value.
			this.vwrMoveFirst = !this.vwrMoveFirst;

			// Socket 0 picks ID_PVP at locationId, or ID_FRIENDS at location 1 when locationId is
			// -1 or -2; socket 5 picks ID_1P1; any other socket dispatches nothing.
			if(this.socket == 0)
			{
				if(this.locationId!=-2 && this.locationId!=-1)
				{
					FW.dispatchCmd(CmdGameModeStartReq.init(
						Bill.Game.Game.@get().getLocationByIndex(this.locationId).getMode(Bill.Game.GameMode.ID_PVP),
						this.vwrMoveFirst, 
						_rand0
					));
				}
				else{
					FW.dispatchCmd(CmdTestText.init("MpStarted::startGame ID_FRIENDS", -1));
					
					FW.dispatchCmd(CmdGameModeStartReq.init(
						Bill.Game.Game.@get().getLocationByIndex(1).getMode(Bill.Game.GameMode.ID_FRIENDS),
						this.vwrMoveFirst,
						_rand0
					));
				}
			}
			else if(this.socket == 5)
			{
				FW.dispatchCmd(CmdGameModeStartReq.init(
					Bill.Game.Game.@get().getLocationByIndex(this.locationId).getMode(Bill.Game.GameMode.ID_1P1),
					this.vwrMoveFirst,
					_rand0
				));
			}
		}
		
		private void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
		{
			this.vwrGameStarted = false;
			this.oppGameStarted = false;
			this.isGameStarted = false;
		}
		
		private void onCmdQGameStateSet(CmdQGameStateSet _cmd)
		{
			if(_cmd.getState()==GameState.LOBBY_SCR)
			{
				this.vwrGameStarted = false;
				this.oppGameStarted = false;
				this.isGameStarted = false;
			}
		}
		
		private void onCmdRoomDisconnected(CmdRoomDisconnected _cmd)
		{
			// If the room disconnects after the viewer started but before any game began, a game
			// is still started with the current time as the value, and CmdGameSwapOpponentAi is
			// then dispatched.
			if(this.vwrGameStarted && !this.isGameStarted)
			{
				this.startGame( (int)(FW.getTimeSecs()) );
			}
			
			if(this.vwrGameStarted)
			{
				FW.dispatchCmd(CmdGameSwapOpponentAi.init());
			}
		}
	}
}
