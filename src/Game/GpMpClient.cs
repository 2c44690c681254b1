/*
 * Turns Gameplus multiplayer callbacks into framework commands, several of them paired with a
 * CmdTestText trace. Incoming real-time messages skip the command bus and go straight to the
 * MultyPlayer singleton, so that object must exist before the first message arrives.
 */
using com.renvoto.gameplus;
using Framework;
using Test;

namespace Game
{	
	public class GpMpClient : GpMultiplayerClient
	{ 
		/// <summary>
		/// Static, so MpStarted can fall back to it when an opponent's info message has no qid; it
		/// holds the last value reported and is never cleared in this class.
		/// </summary>
		public static string lastOppQid = string.Empty;

		private bool test;

		override public void onRoomCreated(int roomId, int socket, long timestampmillis)
		{
			FW.dispatchCmd(CmdTestText.init("GameGooglePlayClient2::onRoomCreated "+socket, -1));
			FW.dispatchCmd(CmdRoomCreated.init(roomId, socket, timestampmillis));
		}
		
		override public void onRoomConnected(int roomId, int socket)
		{
			FW.dispatchCmd(CmdTestText.init("GameGooglePlayClient2::RoomConnected "+socket, -1));
			FW.dispatchCmd(CmdRoomConnected.init(roomId, socket));
		}

		override public void onOpponentLoaded(IGpPlayer _opp)
		{
		}

		override public void onOpponentLoaded2(string _oppQid)
		{
			lastOppQid = _oppQid;
		}
		
		override public void onRoomDisconnected()
		{
			FW.dispatchCmd(CmdTestText.init("GameGooglePlayClient2::RoomDisconnected", -1));
			// MpMsg handles this interrupt command by stopping its real-time session.
			FW.dispatchCmd(CmdRoomDisconnectedInterrupt.init());
		}

		override public void onRealTimeMessageReceived(string _msg)
		{
			MultyPlayer.@get().RealTimeMessageReceived(_msg);
		}

		override public void onSwitchToWaitScreen(bool _b)
		{
			FW.dispatchCmd(CmdSwitchToWaitScreen.init(_b, GuiView.GameLocalize.GetText("connecting")));
		}

		override public void onInvitationReceived(IGpPlayer _player, string _invitationId)
		{
			FW.dispatchCmd(CmdTestText.init("GameGooglePlayClient2::onInvitationReceived "+_invitationId+" "+_player.getDisplayName(), -1));
			FW.dispatchCmd(CmdInvitationReceived.init(_player, _invitationId));
		}
	}
}
