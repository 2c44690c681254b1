/*
 * Tracks whether a real-time room is connected: a connection switches the game to GAME_SCR, and a
 * later switch to LOBBY_SCR leaves the room through Gameplus while one is connected.
 */
using Framework;
using Test;

namespace Game
{
	public class MpConnected
	{
		private bool bRoomConnected;

		public MpConnected()
		{
			FW.addCmdListener<CmdRoomConnected>(onRoomConnected);
			FW.addCmdListener<CmdRoomDisconnected>(onCmdRoomDisconnected);
			FW.addCmdListener<CmdQGameStateSet>(onCmdQGameStateSet);
		}

		private void onRoomConnected(CmdRoomConnected _cmd)
		{
			FW.dispatchCmd(CmdTestText.init("MpConnected::onRoomConnected", -1));

			FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
			this.bRoomConnected = true;
		}

		private void onCmdRoomDisconnected(CmdRoomDisconnected _cmd)
		{
			this.bRoomConnected = false;
		}

		private void onCmdQGameStateSet(CmdQGameStateSet _cmd)
		{
			if(_cmd.getState()==GameState.LOBBY_SCR)
			{
				if(this.bRoomConnected)
				{
					FW.dispatchCmd(CmdTestText.init("MpConnected::leaveRoom", -1));
					Gameplus.getMultiplayer().leaveRoom();
				}
				// Cleared even when no room was connected, so repeated lobby switches do not call
				// leaveRoom twice.
				this.bRoomConnected = false;
			}
		}
	}
}
