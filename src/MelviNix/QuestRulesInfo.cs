/*
 * Maps a location and game mode to a Rules.QuestRulesDesc. Modes 1, 3, 6 and 7 return fixed
 * descriptors built once at type initialization. Any other mode is joined with the location into a
 * string key that selects a LocQuest table, whose getQuestRules calls back into one of the create*
 * factories here. Each factory returns a new descriptor with start types, ball placers, win
 * condition and quest text set, the text coming from TaskDesc.getTaskById with a parameter
 * dictionary. Every training or boss call returns the same shared object.
 */
namespace MelviNix {

	using System.Collections;
	
	public class QuestRulesInfo {

		public QuestRulesInfo() {

		}

		/// <summary>
		/// Static initializers run in textual order, so locations is built first; init both assigns
		/// the field and returns it.
		/// </summary>
		private static Hashtable locations = init ();

		private static Rules.QuestRulesDesc trainingDesc = initTraining();
		private static Rules.QuestRulesDesc bossDesc = init8ka();

		private static Hashtable init () {

			locations = new Hashtable();
			locations ["00"] = new TutorialQuestDesc ();
			locations ["10"] = new Loc1Quest ();
			locations ["12"] = new Loc1AiBattle ();
			locations ["15"] = new Loc1Table ();
			locations ["20"] = new Loc2Quest ();
			locations ["22"] = new Loc2AiBattle ();
			locations ["24"] = new Loc2Points ();
			locations ["30"] = new Loc3Quest ();
			locations ["32"] = new Loc3AiBattle ();
			locations ["34"] = new Loc3Points ();
			locations ["35"] = new Loc3Table ();
			locations ["40"] = new Loc4Quest ();
			locations ["42"] = new Loc4AiBattle ();
			locations ["44"] = new Loc4Points ();
			locations ["45"] = new Loc4Table ();

			return locations;
		}

		public static Rules.QuestRulesDesc getQuestRules(int location, int mode, int num, int complex) {

			// These modes ignore location, num and complex, and modes 3, 6 and 7 share one
			// descriptor.
			if (mode == 1) {
				return trainingDesc;
			}

			if (mode == 3) {
				return bossDesc;
			}

			if (mode == 6 || mode == 7) {
				return bossDesc;
			}

			// The digits are joined without a separator, so location 3 and mode 4 give "34". A key
			// not in the table yields null from the Hashtable and a NullReferenceException on the
			// call.
			string key = location.ToString () + mode.ToString ();
			return (locations [key]  as LocQuest).getQuestRules (num, complex);


		}

		public static Rules.QuestRulesDesc createPointQuest (string _position, int _targetBall, int _needPoints, int _rid,
		                                                     Bill.Game.GADGET_ID _freeGadget) {

			Rules.QuestRulesDesc res = new Rules.QuestRulesDesc ();
			res.rid = _rid;
			res.freeGadget = _freeGadget;
			res.needPoints = _needPoints;
			// The text gets the point target as its "points" parameter, and maxFoul is set to
			// 10000 rather than a per-quest limit.
			res.questDesc = View.TaskDesc.getTaskById ("points", new System.Collections.Generic.Dictionary<string, int>{{"points", _needPoints}});
			res.position = _position;
			res.normalStartType = Rules.StartType.START_SIMPLE;
			res.foulStartType = Rules.StartType.START_PLACER;
			res.normalBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			res.foulBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			res.condition = Rules.Condition.SIMPLE_INSIDE_POINTS;
			res.targetBall = _targetBall;
			res.maxFoul = 10000;

			return res;
		}

		public static Rules.QuestRulesDesc createSimpleQuest (string _position, int _targetBall, int _maxFoul, int _rid,
		                                                     Bill.Game.GADGET_ID _freeGadget) {

			Rules.QuestRulesDesc res = new Rules.QuestRulesDesc ();
			res.rid = _rid;
			res.freeGadget = _freeGadget;
			// The "balls" text parameter is filled from _maxFoul, not from _targetBall.
			res.questDesc = View.TaskDesc.getTaskById("balls", new System.Collections.Generic.Dictionary<string, int>{{"balls", _maxFoul}});
			res.position = _position;
			res.normalStartType = Rules.StartType.START_SIMPLE;
			res.foulStartType = Rules.StartType.START_SIMPLE;
			res.normalBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			// Unlike the point and solid factories, a foul here restarts with START_SIMPLE and the
			// PLACE_PREVIOUS placer.
			res.foulBallPlacer = Rules.BallPlacer.PLACE_PREVIOUS;
			res.condition = Rules.Condition.SIMPLE_INSIDE;
			res.targetBall = _targetBall;
			res.maxFoul = _maxFoul;
			
			return res;
		}

		public static Rules.QuestRulesDesc createTutorialQuest (string _position, int _targetBall, int _maxFoul, int _rid) {

			Rules.QuestRulesDesc res = new Rules.QuestRulesDesc ();
			res.rid = _rid;
			// The tutorial text is the position name itself rather than a TaskDesc lookup, and
			// freeGadget is left at its default.
			res.questDesc = _position;
			res.position = _position;
			res.normalStartType = Rules.StartType.START_SIMPLE;
			res.foulStartType = Rules.StartType.START_SIMPLE;
			res.normalBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			res.foulBallPlacer = Rules.BallPlacer.PLACE_PREVIOUS;
			res.condition = Rules.Condition.ALWAYS_INSIDE;
			res.targetBall = _targetBall;
			res.maxFoul = _maxFoul;

			return res;
		}

		public static Rules.QuestRulesDesc createSolidQuest (string _position, int _targetBall, int _rid,
		                                                     Bill.Game.GADGET_ID _freeGadget, string specDesc) {

			Rules.QuestRulesDesc res = new Rules.QuestRulesDesc ();
			res.rid = _rid;
			res.freeGadget = _freeGadget;
			// specDesc chooses the text entry and the target ball count fills its "solid"
			// parameter; maxFoul is fixed at 0.
			res.questDesc = View.TaskDesc.getTaskById(specDesc, new System.Collections.Generic.Dictionary<string, int>{{"solid", _targetBall}});
			res.position = _position;
			res.normalStartType = Rules.StartType.START_SIMPLE;
			res.foulStartType = Rules.StartType.START_PLACER;
			res.normalBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			res.foulBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			res.condition = Rules.Condition.SOLID_INSIDE;
			res.targetBall = _targetBall;
			res.maxFoul = 0;
			
			return res;
		}

		/// <summary>
		/// _aiComplex is accepted but never stored on the result. rulesType2 switches both the text
		/// key ("vs2") and the condition (RULES_AI_SIMPLE2).
		/// </summary>
		public static Rules.QuestRulesDesc createAiSimpleQuest (string _position, int _targetBall, int _aiComplex, int _rid,
		                                                        Bill.Game.GADGET_ID _freeGadget, bool rulesType2) {

			Rules.QuestRulesDesc res = new Rules.QuestRulesDesc ();
			res.rid = _rid;
			res.freeGadget = _freeGadget;
			res.questDesc = View.TaskDesc.getTaskById(rulesType2 ? "vs2" : "vs", new System.Collections.Generic.Dictionary<string, int>{{"balls", _targetBall}});
			res.position = _position;
			res.normalStartType = Rules.StartType.START_SIMPLE;
			res.foulStartType = Rules.StartType.START_SIMPLE;
			res.normalBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			res.foulBallPlacer = Rules.BallPlacer.PLACE_PREVIOUS;
			res.condition = rulesType2 ? Rules.Condition.RULES_AI_SIMPLE2 : Rules.Condition.RULES_AI_SIMPLE;
			res.targetBall = _targetBall;
			res.maxFoul = 10000;
			
			return res;
		}

		/// <summary>
		/// The text is looked up once, when the class is first used, so TaskDesc must be ready by
		/// then. Training uses target ball 3 with the SOLID_INSIDE condition and PLACE_ADD_BALL for
		/// normal placement.
		/// </summary>
		private static Rules.QuestRulesDesc initTraining () {

			trainingDesc = new Rules.QuestRulesDesc ();
			trainingDesc.questDesc = View.TaskDesc.getTaskById("training", new System.Collections.Generic.Dictionary<string, int>{{"balls", 3}});
			trainingDesc.normalStartType = Rules.StartType.START_SIMPLE;
			trainingDesc.foulStartType = Rules.StartType.START_PLACER;
			trainingDesc.normalBallPlacer = Rules.BallPlacer.PLACE_ADD_BALL;
			trainingDesc.foulBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			trainingDesc.condition = Rules.Condition.SOLID_INSIDE;
			trainingDesc.targetBall = 3;	
			trainingDesc.maxFoul = 0;	

			return trainingDesc;
		}

		/// <summary>
		/// No text, position, rid or gadget is set, so these stay at the QuestRulesDesc defaults;
		/// targetBall and targetBallStripe are both 7.
		/// </summary>
		private static Rules.QuestRulesDesc init8ka () {
			
			bossDesc = new Rules.QuestRulesDesc ();
			bossDesc.normalStartType = Rules.StartType.START_SIMPLE;
			bossDesc.foulStartType = Rules.StartType.START_PLACER;
			bossDesc.normalBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			bossDesc.foulBallPlacer = Rules.BallPlacer.PLACE_SIMPLE;
			bossDesc.condition = Rules.Condition.RULES_8BALL;
			bossDesc.targetBall = 7;
			bossDesc.targetBallStripe = 7;
			
			return bossDesc;
		}



	}

}
