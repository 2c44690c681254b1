/*
 * Holds several IController instances, one of them current, and re-dispatches every event any of
 * them raises, so a listener subscribes once to the container. Turn-related calls go only to the
 * current controller. Help and super-spin settings are applied to every controller, the current
 * one last. addController fills the list, takeFirstCtrl activates the first one, takeNextCtrl
 * passes activity round-robin, and replaceOppController swaps a controller in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Phys;

namespace Interaction {

	/**
	 * Используется для интерфейса, в который можно передать любую пару IController и свич между ними по нажатию 
	*/
	public class ContainerController : IController {
		/// <summary>
		/// Holds the first added controller until takeNextCtrl moves on; it is null before any
		/// addController, when forwarding calls would fail.
		/// </summary>
		private IController currCtrl;
		private List<IController> listCtrl;
		/// <summary>
		/// Index of currCtrl in listCtrl; starts at 0, matching the first added controller.
		/// </summary>
		private int currInd;

		public ContainerController () : base(string.Empty) {
			listCtrl = new List<IController>();
			currInd = 0;
		}

		/// <summary>
		/// Afterwards listCtrl is null, so getCtrlCount returns 0 and other calls can no longer be
		/// used.
		/// </summary>
		public override void destroy () {
			foreach (IController ctrl in listCtrl) {
				removeListeners(ctrl);
				ctrl.destroy();
			}
			currCtrl = null;
			listCtrl.Clear();
			listCtrl = null;
		}

		private void addListeners(IController _ctrl) {
			_ctrl.addEventListener<EventCtrlRotate>(onEventCtrlRotate);
			_ctrl.addEventListener<EventCtrlForce>(onEventCtrlForce);
			_ctrl.addEventListener<EventCtrlShoot>(onEventCtrlShoot);
			_ctrl.addEventListener<EventCtrlStartPredict>(onEventCtrlStartPredict);
			_ctrl.addEventListener<EventCtrlCueChangeParams>(onEventCtrlCueChangeParams);
			_ctrl.addEventListener<EventCtrlAttachBall>(onEventCtrlAttachBall);
			_ctrl.addEventListener<EventCtrlSpin>(onEventCtrlSpin);
			_ctrl.addEventListener<EventCtrlPocket>(onEventCtrlPocket);
			_ctrl.addEventListener<EventCtrlPlace>(onEventCtrlPlace);
		}

		private void removeListeners(IController _ctrl) {
			_ctrl.removeEventListener<EventCtrlRotate>(onEventCtrlRotate);
			_ctrl.removeEventListener<EventCtrlForce>(onEventCtrlForce);
			_ctrl.removeEventListener<EventCtrlShoot>(onEventCtrlShoot);
			_ctrl.removeEventListener<EventCtrlStartPredict>(onEventCtrlStartPredict);
			_ctrl.removeEventListener<EventCtrlCueChangeParams>(onEventCtrlCueChangeParams);
			_ctrl.removeEventListener<EventCtrlAttachBall>(onEventCtrlAttachBall);
			_ctrl.removeEventListener<EventCtrlSpin>(onEventCtrlSpin);
			_ctrl.removeEventListener<EventCtrlPocket>(onEventCtrlPocket);
			_ctrl.removeEventListener<EventCtrlPlace>(onEventCtrlPlace);
		}

		/// <summary>
		/// Returns the first controller whose userSitLeft2() is true, or null if none.
		/// </summary>
		public IController getVwrCtrl() {
			foreach (IController ctrl in listCtrl) {
				if (ctrl.userSitLeft2()) {
					return ctrl;
				}
			}
			return null;
		}

		public int getCtrlCount() {
			if (listCtrl != null) {
				return listCtrl.Count;
			}
			return 0;
		}

		// Заменить контроллер оппонента на удаленного
		public void replaceOppController(IController _newCtrl) {
			// Replaces only the first controller whose userSitLeft2() is false, keeping its index
			// so the takeNextCtrl order is unchanged.
			for (int i = 0; i < listCtrl.Count; i++) {
				IController ctrl = listCtrl[i];
				if (! ctrl.userSitLeft2()) {
					listCtrl.RemoveAt(i);
					listCtrl.Insert(i, _newCtrl);
					addListeners(_newCtrl);
					// The new controller inherits the old one's active state, and the old one is
					// unsubscribed before it is destroyed.
					_newCtrl.activate(ctrl.isActive());
					if (currCtrl == ctrl) {
						currCtrl = _newCtrl;
					}
					removeListeners(ctrl);
					ctrl.destroy();
					break;
				}
			}
		}

		private void onEventCtrlRotate(EventCtrlRotate _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlForce(EventCtrlForce _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlStartPredict(EventCtrlStartPredict _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlCueChangeParams(EventCtrlCueChangeParams _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlAttachBall(EventCtrlAttachBall _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlShoot(EventCtrlShoot _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlPlace(EventCtrlPlace _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlSpin(EventCtrlSpin _ev) {
			dispatchEvent(_ev);
		}

		private void onEventCtrlPocket(EventCtrlPocket _ev) {
			dispatchEvent(_ev);
		}
		
		#region IController members

		
		public override void activate (bool _b){
			currCtrl.activate(_b);
		}

		/// <summary>
		/// Always true, whatever the state of the controllers it holds.
		/// </summary>
		public override bool isActive() {
			return true;
		}
		
		public override void startOut(){
			currCtrl.startOut();
		}
		
		public override void selectPocket(){
			currCtrl.selectPocket();
		}
		
		public override void startPlace(){
			currCtrl.startPlace();
		}

		public override void startPlaceAllField(){
			currCtrl.startPlaceAllField();
		}
		
		public override void attachCue(int _ballId, bool _dragOn, bool _pocketSelect) {
			currCtrl.attachCue(_ballId, _dragOn, _pocketSelect);
		}

		/// <summary>
		/// Unlike the help setters, spin capability goes only to the current controller.
		/// </summary>
		public override void setSpinCapability (int _cueSpin) {
			currCtrl.setSpinCapability(_cueSpin);
		}

		public override void setSuperSpin () {
			foreach (IController ctrl in listCtrl) {
				if (ctrl == currCtrl) {
					continue;
				}
				ctrl.setSuperSpin();
			}
			currCtrl.setSuperSpin();
		}

		/**
		 * Модификаторы суперпомощи
		 */
		public override void setSuperHelp() {
			foreach (IController ctrl in listCtrl) {
				if (ctrl == currCtrl) {
					continue;
				}
				ctrl.setSuperHelp();
			}
			currCtrl.setSuperHelp();
		}
		
		public override void setLargeHelp() {
			foreach (IController ctrl in listCtrl) {
				if (ctrl == currCtrl) {
					continue;
				}
				ctrl.setLargeHelp();
			}
			currCtrl.setLargeHelp(); 
		}
		
		public override void setTimeHelp() {
			foreach (IController ctrl in listCtrl) {
				if (ctrl == currCtrl) {
					continue;
				}
				ctrl.setTimeHelp();
			}
			currCtrl.setTimeHelp();
		}
		#endregion
		
		public void addController(IController _ctrl) {
			listCtrl.Add(_ctrl);
			addListeners(_ctrl);
			// Every added controller starts inactive; takeFirstCtrl activates the current one.
			_ctrl.activate(false);
			if (currCtrl == null) {
				currCtrl = _ctrl;
			}
		}

		public void takeFirstCtrl() {
			currCtrl.activate(true);
		}
		
		public void takeNextCtrl() {
			// With two controllers the index goes 0, 1, 0, and so on; the old controller is
			// deactivated before the next is activated.
			currInd += 1;
			if (currInd >= listCtrl.Count) {
				currInd = 0;
			}
			currCtrl.activate(false);
			currCtrl = listCtrl[currInd];
			currCtrl.activate(true);
		}
	}
}
