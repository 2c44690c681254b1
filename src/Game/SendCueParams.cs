/*
 * Streams the local aim angle and shot force to the other player while aiming. Attaching the ball
 * zeroes the current and last sent values and starts a 3-second repeating timer. Each tick sends a
 * params message holding only the values that changed since the last send, and the shot stops the
 * timer. Values go out as the float's bit pattern through UsefulFunc.encode, so the receiver gets
 * them exactly.
 */
using Framework;
using Interaction;

namespace Game {
	public class SendCueParams{
		IController c;
		float ang;
		float force;
		float angSend;
		float forceSend;
		Shared.Timer timer;
		public SendCueParams(IController _c){
			c = _c;
			c.addEventListener<EventCtrlAttachBall>(onCtrlSendStart, 0);
			c.addEventListener<EventCtrlShoot>(onCtrlSendStop, 0);
			c.addEventListener<EventCtrlRotate>(onCtrlRotate, 0);
			c.addEventListener<EventCtrlForce>(onCtrlForce, 0);
			timer = new Shared.Timer(onTimer, 3f);
		}
		public void destroy(){
			c.removeEventListener<EventCtrlAttachBall>(onCtrlSendStart);
			c.removeEventListener<EventCtrlShoot>(onCtrlSendStop);
			c.removeEventListener<EventCtrlRotate>(onCtrlRotate);
			c.removeEventListener<EventCtrlForce>(onCtrlForce);
			c = null;
			timer.destroy();
			timer = null;
		}
		private void onTimer(){
			// If ang moved from 0 to 0.5 while force stayed put, the message holds only cmd and
			// ang.
			if (force==forceSend && ang==angSend) return;
			JSONObject jo = new JSONObject();
			jo.AddField("cmd","params");
			if (ang!=angSend){
				jo.AddField("ang", Shared.UsefulFunc.encode(ang));
				angSend = ang;
			}
			if (force!=forceSend){
				jo.AddField("force", Shared.UsefulFunc.encode(force));
				forceSend = force;
			}
			MultyPlayer.get().BroadcastRealTimeMessage(jo, com.renvoto.gameplus.BROADCAST_TYPE.UNRELIABLE);
		}
		private void onCtrlSendStart(EventCtrlAttachBall _e){
			angSend = 0;
			ang = 0;
			forceSend = 0;
			force = 0;
			timer.start();
		}
		private void onCtrlSendStop(EventCtrlShoot _e){
			timer.stop();
		}
		private void onCtrlRotate(EventCtrlRotate _ev){
			ang = _ev.ang;
		}
		private void onCtrlForce(EventCtrlForce _ev){
			force = _ev.force;
		}
	}
}
