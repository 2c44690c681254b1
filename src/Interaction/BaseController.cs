/*
 * Shared core of the player controllers: a subclass fills the cue, place, spin and pocket
 * sub-controllers and calls initListeners. From then on their events are forwarded outward and
 * folded into one cueParams object. Every change to angle, force, spin or drag state updates
 * cueParams and re-dispatches it. EventCtrlAnimShoot turns the collected values into an
 * EventCtrlShoot, and activation is pushed down to all four sub-controllers together.
 */
using UnityEngine;
using Phys;
using Framework;
using Interface;

namespace Interaction {
	public class BaseController : IController {
		protected ICueController cueController;
		protected IPlaceController placeController;
		protected ISpinController spinController;
		protected IPocketController pocketController;
		
		
		/// <summary>
		/// One instance is reused for every change event, so listeners receive the same object each
		/// time; activate clears it.
		/// </summary>
		private EventCtrlCueChangeParams cueParams = new EventCtrlCueChangeParams();
		private string playerId;
		private bool isVwr;
		private bool bIsActive = false;

		private bool isSuperHelp = false;
		private bool isLargeHelp = false;
		private bool isTimeHelp = false;

		public BaseController(string _tablePos, string _playerId, bool _isVwr) :base(_tablePos) {
			playerId = _playerId;
			isVwr = _isVwr;
		}
		
		/// <summary>
		/// Expects initListeners to have run; any of the four fields still null would throw here.
		/// </summary>
		public override void destroy () {
			cueController.removeEventListener<EventCtrlForce>(onCtrlForce);
			cueController.removeEventListener<EventCtrlRotate>(onCtrlRotate);
			cueController.removeEventListener<EventCtrlAnimShoot>(onAnimShoot);
			cueController.removeEventListener<EventCtrlStartPredict>(onCtrlStartPredict);
			cueController.destroy();

			placeController.removeEventListener<EventCtrlPlace>(onPlace);
			placeController.destroy();

			spinController.removeEventListener<EventCtrlSpin>(onSpin);
			spinController.destroy();
			
			pocketController.removeEventListener<EventCtrlPocket>(onPocket);
			pocketController.destroy();
		}


		/// <summary>
		/// Subclass constructors must call this after assigning all four sub-controllers.
		/// </summary>
		protected void initListeners() {
			cueController.addEventListener<EventCtrlForce>(onCtrlForce);
			cueController.addEventListener<EventCtrlRotate>(onCtrlRotate);
			cueController.addEventListener<EventCtrlAnimShoot>(onAnimShoot);
			cueController.addEventListener<EventCtrlStartPredict>(onCtrlStartPredict);

			placeController.addEventListener<EventCtrlPlace>(onPlace);

			spinController.addEventListener<EventCtrlSpin>(onSpin);
			
			pocketController.addEventListener<EventCtrlPocket>(onPocket);
		}
		#region IController members
		
		public override void activate(bool b) {
			bIsActive = b;
			cueParams.clear();
			cueController.activate(b);
			placeController.activate(b);
			spinController.activate(b);
			pocketController.activate(b);
		}
		
		public override bool isActive() {
			return bIsActive;
		}
		
		public override void startOut() {
		}
		
		public override void startPlace() {
			placeController.startPlace();
		}

		public override void startPlaceAllField(){
			placeController.startPlaceAllField();
		}
	
		private void onPlace(EventCtrlPlace _ev) {
			// Only a finished placement is forwarded; while dragging, just the dragged flag in
			// cueParams changes.
			if (_ev.finished) {
				dispatchEvent(_ev);
			}
			cueParams.dragged = !_ev.finished;
			dispatchEvent(cueParams);
		}
		
		private void onSpin(EventCtrlSpin _ev) {
			cueParams.dx = _ev.dx;
			cueParams.dy = _ev.dy;
			dispatchEvent(_ev);
			dispatchEvent(cueParams);
		}


		public override void attachCue(int _ballId, bool _dragOn, bool pocketSelect) {
			// activate(true) clears cueParams, so the ball id is set after it.
			activate(true);
			cueParams.id = _ballId;
			dispatchEvent(new EventCtrlAttachBall(_ballId, _dragOn, isVwr, pocketSelect));
			spinController.zeroSpin();
			cueController.attachCue(_ballId);
			dispatchEvent(cueParams);
		}

		/// <summary>
		/// Stamps the current help flags onto the event, so predictions from any sub-controller
		/// carry them.
		/// </summary>
		private void onCtrlStartPredict(EventCtrlStartPredict _ev) {
			_ev.isLargeHelp = isLargeHelp;
			_ev.superHelp = isSuperHelp;
			_ev.timeHelp = isTimeHelp;
			dispatchEvent(_ev);
		}

		private void onCtrlForce(EventCtrlForce _ev) {
			cueParams.force = _ev.force;
			dispatchEvent(_ev);
			dispatchEvent(cueParams);
		}
		private void onCtrlRotate(EventCtrlRotate _ev) {
			cueParams.angle = _ev.ang;
			dispatchEvent(_ev);
			dispatchEvent(cueParams);
		}

		/// <summary>
		/// Builds the shot from the values collected in cueParams, so angle, force and spin events
		/// must arrive before this one; deactivating afterwards clears cueParams.
		/// </summary>
		protected virtual void onAnimShoot(EventCtrlAnimShoot _ev) {
			EventCtrlShoot ev = new EventCtrlShoot(cueParams.id, cueParams.angle, cueParams.force, cueParams.dx, cueParams.dy);
			dispatchEvent(ev);
			activate(false);
		}


		public override void selectPocket() {
			pocketController.setInteractive(true);
		}

		private void onPocket(EventCtrlPocket _ev) {
			dispatchEvent(_ev);
		}
		
		/// <summary>
		/// Help flags are only ever turned on here; each call re-announces prediction with all
		/// current flags and isStart false.
		/// </summary>
		public override void setSuperHelp() {
			isSuperHelp = true;
			dispatchEvent(new EventCtrlStartPredict(false, isSuperHelp, isLargeHelp, isTimeHelp));
			dispatchEvent(cueParams);
		}
		
		public override void setLargeHelp() {
			isLargeHelp = true;
			dispatchEvent(new EventCtrlStartPredict(false, isSuperHelp, isLargeHelp, isTimeHelp));
			dispatchEvent(cueParams);
		}
		
		public override void setTimeHelp() {
			isTimeHelp = true;
			dispatchEvent(new EventCtrlStartPredict(false, isSuperHelp, isLargeHelp, isTimeHelp));
			dispatchEvent(cueParams);
		}
		
		public override void setSuperSpin() {
			spinController.setSuperSpin(); 
		}

		/// <summary>
		/// AiCueController uses this to scale its maximum force; the default in ICueController
		/// ignores it.
		/// </summary>
		public override void setForceCapability (int _cueForce) {
			cueController.setForceCapability(_cueForce);
		}

		public override void setSpinCapability (int _cueSpin) {
			spinController.setSpinCapability(_cueSpin);
		}

		#endregion
	}
}
