/*
 * Broadcast reliability modes, two negative room id constants and a service for invites,
 * auto-match rooms and message broadcast.
 */
namespace com.renvoto.gameplus
{
	public enum BROADCAST_TYPE
	{
		RELIABLE,
		UNRELIABLE
	}

	public enum GP_ROOM_ID
	{
		VWR_INVITER = -1,
		VWR_INVITEE = -2
	}

	public interface IGpMultiplayer : IGpService
	{
		void delme();
		IGpPlayer getOpponent();

		void showInviteFriendsBox();
		void invitePlayer(string playerId);
		void showInvitations();

		/// <summary>
		/// socket defaults to 0, and the waiting room is shown unless false is passed.
		/// </summary>
		void createAutoMatchRoom(int roomId, int socket = 0, bool bShowWaitingRoom = true);
		
		void acceptInviteToRoom(string inviteId);
		void dismissInviteToRoom(string inviteId);
		void leaveRoom();
		
		/// <summary>
		/// Messages go UNRELIABLE unless BROADCAST_TYPE.RELIABLE is passed.
		/// </summary>
		void broadcastRealTimeMessage(string _msg, BROADCAST_TYPE type = BROADCAST_TYPE.UNRELIABLE);
	}
}
