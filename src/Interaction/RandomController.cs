	/*
	 * Debug controller that shoots random samples. Cue and placement draw from one Random seeded
	 * with _srand, so a seed replays the same choices, while spin and pocket use the user
	 * controllers.
	 */
	using UnityEngine;
	using Framework;
	using Phys;

	namespace Interaction {
		/**
		 * Для отладки. Случайные сэмплы 
		 */
		public class RandomController : BaseController {

			public RandomController (string _tablePos, string _playerId, PhysWorld _world, bool _isVwr, int _srand) 
				:base(_tablePos, _playerId, _isVwr) {
				System.Random rand = new System.Random(_srand);
			
				cueController = new RandomCueController(rand);
				placeController = new AiPlaceController(_world, rand);
				spinController = new UserSpinController();
				pocketController = new UserPocketController();

				initListeners();
			}
		}
	}
