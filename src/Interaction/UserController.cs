/*
 * Local player's controller: user-driven sub-controllers, placement given the physics world, and
 * the isVwr flag set to true for EventCtrlAttachBall.
 */
using UnityEngine;
using Framework;
using Phys;

namespace Interaction {
	public class UserController : BaseController {
	

		public UserController(string _tablePos, string _playerId, PhysWorld _world):base (_tablePos, _playerId, true) {
			cueController = new UserCueController();
			placeController = new UserPlaceController(_world);
			spinController = new UserSpinController();
			pocketController = new UserPocketController();

			initListeners();
		}
	}
}
