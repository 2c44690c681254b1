/*
 * Controller built from store cue and placement controllers plus user spin and pocket controllers;
 * its isVwr flag is false.
 */
using UnityEngine;
using Interface;

namespace Interaction {
	public class StoreController : BaseController {
		public StoreController(string _tablePos, string _playerId) :base(_tablePos, _playerId, false) {
			cueController = new StoreCueController();
			placeController = new StorePlaceController();
			spinController = new UserSpinController();
			pocketController = new UserPocketController();

 			initListeners();
		}
	}
}
