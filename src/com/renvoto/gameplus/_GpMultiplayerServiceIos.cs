/*
 * iOS multiplayer service in which every action is empty. Only getOpponent does work: it reads the
 * opponent from the current multiplayer client, which must have been constructed first.
 */
using UnityEngine;


namespace com.renvoto.gameplus
{
	public class _GpMultiplayerServiceIos : IGpService, IGpMultiplayer
	{
		public _GpMultiplayerServiceIos()
		{
		}


		void IGpMultiplayer.showInviteFriendsBox()
        {}


		void IGpMultiplayer.invitePlayer(string playerId)
		{}


        void IGpMultiplayer.delme()
        {}


		void IGpMultiplayer.showInvitations()
        {}


		void IGpMultiplayer.createAutoMatchRoom(int roomId, int socket, bool bShowWaitingRoom)
		{}


		void IGpMultiplayer.leaveRoom()
		{}


        void IGpMultiplayer.broadcastRealTimeMessage(string _msg, BROADCAST_TYPE type)
        {
        }


        void IGpMultiplayer.acceptInviteToRoom(string inviteId)
        {
        }


        void IGpMultiplayer.dismissInviteToRoom(string inviteId)
        {
        }


        IGpPlayer IGpMultiplayer.getOpponent()
        {
            return _GpMultiplayerClient.get().opp;
        }

	}
}
