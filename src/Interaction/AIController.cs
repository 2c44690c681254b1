	/*
	 * Builds a computer opponent by filling BaseController's four sub-controllers with AI
	 * variants. The cue controller is configured from the QuestAiDesc, and the sub-controllers'
	 * events are then wired up.
	 */
	using UnityEngine;
	using Phys;
	using Interface;
	using Framework;
	using MelviNix;

	namespace Interaction {

		/**
		 * Для компьютерного оппонента
		 */

		public class AiController : BaseController {

			public AiController(string _tablePos, string _playerId, PhysWorld _world, QuestAiDesc _aiDesc)
				:base(_tablePos, _playerId, false) {
				// The fixed seed 0 gives the placement controller the same random sequence on
				// every run.
				System.Random rand = new System.Random(0);
				
				cueController = new AiCueController(_aiDesc.dAng, _aiDesc.complex, _aiDesc.forceSuccessUse,  _aiDesc.forceFoulUse);
				placeController = new AiPlaceController( _world, rand);
				spinController = new AiSpinController(_aiDesc.spinUse);
				pocketController = new AiPocketController();
				// Runs after all four assignments because it subscribes to each one.
				initListeners();
			}

			public AiCueController getCueController() {
				return cueController as AiCueController;
			}

			public AiSpinController getSpinController() {
				return spinController as AiSpinController;
			}

			public AiPocketController getPocketController() {
				return pocketController as AiPocketController;
			}
			
		}
	}
