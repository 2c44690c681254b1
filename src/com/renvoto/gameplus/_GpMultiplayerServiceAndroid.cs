/*
 * Android multiplayer service that inherits the Java bridge, bound to the getGameServices entry.
 * Each interface method forwards to a named Java method and converts booleans and the broadcast
 * type to 1 or 0. The opponent is not stored here; it is read from the current multiplayer client.
 */
using UnityEngine;

using com.renvoto.gameplus.utils;

namespace com.renvoto.gameplus
{
	public class _GpMultiplayerServiceAndroid : GpAndroidService, IGpService, IGpMultiplayer
	{
		public _GpMultiplayerServiceAndroid() : base("getGameServices")
		{
		}

		
		void IGpMultiplayer.showInviteFriendsBox()
        {
			callAndroid("showInviteFriendsBox", new object[] {});
        }


		void IGpMultiplayer.invitePlayer(string playerId)
		{
			callAndroid("doInvitePlayer", new object[] { playerId });			
		}


        void IGpMultiplayer.delme()
        {
            callAndroid("delme", new object[] {});
        }


		void IGpMultiplayer.showInvitations()
        {
            callAndroid("showInvitations", new object[] {});
        }


		void IGpMultiplayer.leaveRoom()
		{
			callAndroid("leaveRoom", new object[] {});
		}


		void IGpMultiplayer.createAutoMatchRoom(int roomId, int socket, bool bShowWaitingRoom)
		{
			// bShowWaitingRoom is sent as 1 for true and 0 for false.
			callAndroid("doCreateAutoMatchRoom", new object[] { roomId, socket, bShowWaitingRoom ? 1 : 0});
		}


        void IGpMultiplayer.broadcastRealTimeMessage(string _msg, BROADCAST_TYPE type)
        {
            // RELIABLE sends 1; any other broadcast type sends 0.
            callAndroid("sendRealTimeMessage", new object[] { _msg, type == BROADCAST_TYPE.RELIABLE ? 1 : 0 });
        }


        void IGpMultiplayer.acceptInviteToRoom(string inviteId)
        {
            callAndroid("doAcceptInviteToRoom", new object[] { inviteId });
        }


        void IGpMultiplayer.dismissInviteToRoom(string inviteId)
        {
            callAndroid("dismissInviteToRoom", new object[] { inviteId });
        }


        IGpPlayer IGpMultiplayer.getOpponent()
        {
            // A multiplayer client must have been constructed first, because get() returns null
            // before that.
            return _GpMultiplayerClient.get().opp;
        }
    }
}
