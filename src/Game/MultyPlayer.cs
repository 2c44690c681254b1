/*
 * Owns one MpMsg for message sequencing and, when constructed, creates the MpReady, MpStarted,
 * MpTimeout and MpConnected handlers, which register their own command listeners; the static get
 * returns the first instance built.
 */
using com.renvoto.gameplus;
using Framework;

namespace Game
{
	public class MultyPlayer
	{
		private static MultyPlayer singleton;
		public MultyPlayer()
		{
			singleton = singleton==null? this : singleton;

			new MpReady();
			new MpStarted();
			new MpTimeout();
			new MpConnected();
			mpMsg = new MpMsg();
		}

		public static MultyPlayer @get()
		{
			return singleton;
		}

		public void StartRealTimeSession(bool _b)
		{
			this.mpMsg.startRealTimeSession(_b);
		}
		
		public void BroadcastRealTimeMessage(JSONObject _o, BROADCAST_TYPE _type)
		{
			mpMsg.broadcastRealTimeMessage(_o, _type== BROADCAST_TYPE.RELIABLE);
		}
		
		public void RealTimeMessageReceived(string _msg)
		{	
			mpMsg.realTimeMessageReceived(_msg);
		}

		private MpMsg mpMsg;
	}
}
