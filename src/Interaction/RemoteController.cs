	/*
	 * Controller for a remote player whose cue, placement, spin and pocket choices arrive as
	 * events from GameNetReceive. It calls pause2(false) on the receiver once a cue is attached
	 * and pause2(true) when a shot event arrives from it.
	 */
	using UnityEngine;


	namespace Interaction {

	/**
	 * Интерактивный контроллер для удаленного игрока
	 *
	 * события приходят с сервера.
	 */

		public class RemoteController : BaseController {

			private GameNetReceive netReceive;

			public RemoteController (string _tablePos, string _playerId, GameNetReceive _gameNetReceive, bool _visPredict) 
				:base(_tablePos, _playerId, false) {
				netReceive = _gameNetReceive;
				netReceive.addEventListener<EventCtrlShoot>(onEventCtrlShoot);
				
				cueController = new RemoteCueController(netReceive, _visPredict);
				placeController = new RemotePlaceController(netReceive);
				spinController = new RemoteSpinController(netReceive);
				pocketController = new RemotePocketController(netReceive);

				initListeners();
			}

			public override void attachCue (int _ballId, bool _dragOn, bool pocketSelect) {
				base.attachCue (_ballId, _dragOn, pocketSelect);
				netReceive.pause2(false);
			}

			private void onEventCtrlShoot (EventCtrlShoot _ev) {
				netReceive.pause2(true);
			}
			
			
			
			public override void destroy () {
				netReceive.removeEventListener<EventCtrlShoot>(onEventCtrlShoot);

				netReceive = null;
				// Detaches its own listener first; base.destroy then destroys the four
				// sub-controllers.
				base.destroy ();
			}
		}
	}
