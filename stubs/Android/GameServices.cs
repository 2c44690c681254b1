// Stand-in for the Java object GamePlus.getGameServices() (real-time multiplayer and invitations),
// answering as a device with no network: a room cannot be made or joined, so the game is told the
// room is disconnected; there are no invitations and nothing to send to.
using System;

namespace JavaSide
{
	public class GameServices
	{
		static void noRoom()
		{
			Java.sendMessage(Java.GAMEPLUS, "_onMultRoomDisconnected", string.Empty);
		}

		public void doCreateAutoMatchRoom(int roomId, int socket, int showWaitingRoom) { noRoom(); }
		public void showInviteFriendsBox() { noRoom(); }
		public void doAcceptInviteToRoom(string inviteId) { noRoom(); }
		public void dismissInviteToRoom(string inviteId) { }
		public void showInvitations() { Console.WriteLine("Invitations: none (no network)"); }
		public void leaveRoom() { noRoom(); }
		public void sendRealTimeMessage(string msg, int reliable) { }
	}
}
