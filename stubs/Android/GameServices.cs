// Stand-in for the Java object GamePlus.getGameServices() (real-time multiplayer and invitations),
// going through the relay (RelayClient); with no relay it answers as a device with no network: a
// room cannot be made or joined, which the console says, and the game is told the room is
// disconnected; there are no invitations and nothing to send to.
using System;

namespace JavaSide
{
	public class GameServices
	{
		static void noRoom()
		{
			Console.WriteLine("Room: none (no network)");
			Java.sendMessage(Java.GAMEPLUS, "_onMultRoomDisconnected", string.Empty);
		}

		public void doCreateAutoMatchRoom(int roomId, int socket, int showWaitingRoom) { if (!RelayClient.send("AUTO " + roomId + " " + socket)) noRoom(); }
		public void showInviteFriendsBox() { if (!RelayClient.send("INVITE")) noRoom(); }
		public void doAcceptInviteToRoom(string inviteId) { if (!RelayClient.send("ACCEPT " + inviteId)) noRoom(); }
		public void dismissInviteToRoom(string inviteId) { RelayClient.send("DISMISS " + inviteId); }
		public void showInvitations() { if (!RelayClient.send("INVITES")) Console.WriteLine("Invitations: none (no network)"); }
		public void leaveRoom() { if (!RelayClient.send("LEAVE")) noRoom(); }
		public void sendRealTimeMessage(string msg, int reliable) { RelayClient.send("MSG " + reliable + " " + msg); }
	}
}
