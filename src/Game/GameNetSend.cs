/*
 * Turns local controller input into network messages. Each of the shoot, place, spin and pocket
 * controller events becomes a JSONObject whose "cmd" field names the action, and is broadcast
 * reliably through the MultyPlayer singleton. Float values are passed through UsefulFunc.encode
 * and sent as strings, under the field names that GameNetReceive.parseCmd decodes with
 * UsefulFunc.decode.
 */
using Interaction;
using Framework;
using Shared;
using com.renvoto.gameplus;

namespace Game {
	public class GameNetSend {
		
		private IController c;
		private SendCueParams paramsSender;
		
		public GameNetSend(IController _c) {
			
			this.c = _c;
			
			c.addEventListener<EventCtrlShoot>(onCtrlShoot, 0);
			c.addEventListener<EventCtrlPlace>(onCtrlPlace, 0);
			c.addEventListener<EventCtrlSpin>(onCtrlSpin, 0);
			c.addEventListener<EventCtrlPocket>(onCtrlPocket, 0);
			
			// paramsSender is built on the same controller and torn down in destroy, so its
			// lifetime matches this object's.
			paramsSender = new SendCueParams(c);
			
		}
		
		/// <summary>
		/// Listeners are removed before the controller reference is dropped; a second call would
		/// fail on the null c, so call it only once.
		/// </summary>
		public void destroy() {
			c.removeEventListener<EventCtrlShoot>(onCtrlShoot);
			c.removeEventListener<EventCtrlPlace>(onCtrlPlace);
			c.removeEventListener<EventCtrlSpin>(onCtrlSpin);
			c.removeEventListener<EventCtrlPocket>(onCtrlPocket);
			this.c = null;
			
			paramsSender.destroy();
			paramsSender = null;
		}
		
		private void onCtrlShoot (EventCtrlShoot _ev) {
			
			JSONObject o = new JSONObject();
			o.AddField("cmd", "shoot");
			o.AddField("ang", UsefulFunc.encode(_ev.angle));
			o.AddField("force", UsefulFunc.encode(_ev.force));
			// The shot id is sent as plain decimal text, which the receiver reads back with
			// int.TryParse; a receiver drops the whole shot if any of the six fields is missing.
			o.AddField("id", _ev.id.ToString());
			o.AddField("dx", UsefulFunc.encode(_ev.dx));
			o.AddField("dy", UsefulFunc.encode(_ev.dy));
			
			MultyPlayer.@get().BroadcastRealTimeMessage(o, BROADCAST_TYPE.RELIABLE);
			
		}
		
		private void onCtrlPlace (EventCtrlPlace _ev) {
			
			JSONObject o = new JSONObject();
			o.AddField("cmd", "place");
			o.AddField("posx", UsefulFunc.encode(_ev.x));
			o.AddField("posy", UsefulFunc.encode(_ev.y));
			
			MultyPlayer.@get().BroadcastRealTimeMessage(o, BROADCAST_TYPE.RELIABLE);
			
		}
		
		private void onCtrlSpin (EventCtrlSpin _ev) {
			
			if (!_ev.needSend) {
				return;
			}
			
			JSONObject o = new JSONObject();
			o.AddField("cmd", "spin");
			o.AddField("dx", UsefulFunc.encode(_ev.dx));
			o.AddField("dy", UsefulFunc.encode(_ev.dy));
			
			MultyPlayer.@get().BroadcastRealTimeMessage(o, BROADCAST_TYPE.RELIABLE);
			
		}
		
		private void onCtrlPocket (EventCtrlPocket _ev) {
			
			JSONObject o = new JSONObject();
			o.AddField("cmd", "pocket");
			// pocketId is added without encoding; the receiver reads "pid" back as a string and
			// passes it on unchanged.
			o.AddField("pid", _ev.pocketId);
			
			MultyPlayer.@get().BroadcastRealTimeMessage(o, BROADCAST_TYPE.RELIABLE);
			
		}
		
	}
	
}
