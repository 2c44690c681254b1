/*
 * Describes the quests of one table and turns a chosen entry into rules; each LocQuest subclass
 * fills qDesc in its constructor. Each SingleQuestDesc is set up by one init* method, which fixes
 * its type and the per-difficulty values in rid1..3, maxFoul1..3 or needPoints1..3, and
 * addFreeGadgets can be chained after it. LocQuest.getQuestRules picks entry num, reads the values
 * for difficulty complex through the get* methods and passes them to the matching QuestRulesInfo
 * factory.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class LocQuest {

		/// <summary>
		/// Each subclass constructor must fill this list; getQuestRules reads it without a null
		/// check.
		/// </summary>
		protected List<SingleQuestDesc> qDesc;

		public Rules.QuestRulesDesc getQuestRules (int num, int complex) {

			// num is a zero-based index, and a value outside 0..Count-1 throws
			// ArgumentOutOfRangeException from the list.
			SingleQuestDesc desc = qDesc[num];

			// Tutorial entries ignore complex and always use maxFoul1 and rid1.
			if (desc.type == "tutorial") {
				return QuestRulesInfo.createTutorialQuest (desc.position, desc.targetBall, desc.maxFoul1, desc.rid1);
			}
			if (desc.type == "solid") {
				return QuestRulesInfo.createSolidQuest (desc.position, 
				                                        desc.targetBall, 
				                                        desc.getRid (complex), 
				                                        desc.getFreeGadget (complex),
				                                        desc.specDesc);
			}

			if (desc.type == "points") {
				return QuestRulesInfo.createPointQuest (desc.position, 
				                                        desc.targetBall, 
				                                        desc.getNeedPoints (complex), 
				                                        desc.getRid (complex), 
				                                        desc.getFreeGadget (complex));
			}

			if (desc.type == "vs" || desc.type == "vs2") {
				return QuestRulesInfo.createAiSimpleQuest (desc.position, 
				                                        desc.targetBall, 
				                                        desc.getAiComplex (complex), 
				                                        desc.getRid (complex), 
				                                        desc.getFreeGadget (complex),
				                                        desc.type == "vs2");
			}


			// Reached for "simple" entries and for any other type, including null on an entry that
			// no init method was called on.
			return QuestRulesInfo.createSimpleQuest (desc.position, 
			                                         desc.targetBall, 
			                                         desc.getMaxFoul (complex), 
			                                         desc.getRid (complex), 
			                                         desc.getFreeGadget (complex));
		}


	}


	public class SingleQuestDesc {

		public string type;
		public string position;
		public int targetBall;
		public string specDesc;

		public int maxFoul1;
		public int maxFoul2;
		public int maxFoul3;
		public int needPoints1;
		public int needPoints2;
		public int needPoints3;
		public int rid1;
		public int rid2;
		public int rid3;
		public Bill.Game.GADGET_ID g1;
		public Bill.Game.GADGET_ID g2;
		public Bill.Game.GADGET_ID g3;

		public SingleQuestDesc () {
			
		}

		/// <summary>
		/// specDesc becomes the text key that createSolidQuest passes to TaskDesc.getTaskById, and
		/// the maxFoul and needPoints fields stay 0.
		/// </summary>
		public SingleQuestDesc initSolid (string _position, int _targetBall, int _rid1, int _rid2, int _rid3, string _specDesc = "solid") {
			type = "solid";
			position = _position;
			targetBall = _targetBall;
			specDesc = _specDesc;
			rid1 = _rid1;
			rid2 = _rid2;
			rid3 = _rid3;
			return this;
		}

		public SingleQuestDesc initSimple (string _position, int _targetBall, int _maxFoul1, int _maxFoul2, int _maxFoul3,
		                                  int _rid1, int _rid2, int _rid3) {
			type = "simple";
			position = _position;
			targetBall = _targetBall;
			maxFoul1 = _maxFoul1;
			maxFoul2 = _maxFoul2;
			maxFoul3 = _maxFoul3;
			rid1 = _rid1;
			rid2 = _rid2;
			rid3 = _rid3;
			return this;
		}

		public SingleQuestDesc initPoints (string _position, int _targetBall, int _needPoints1, int _needPoints2, int _needPoints3,
		                                  int _rid1, int _rid2, int _rid3) {
			type = "points";
			position = _position;
			targetBall = _targetBall;
			needPoints1 = _needPoints1;
			needPoints2 = _needPoints2;
			needPoints3 = _needPoints3;
			rid1 = _rid1;
			rid2 = _rid2;
			rid3 = _rid3;
			return this;
		}

		/// <summary>
		/// When type2 is true the type is "vs2", which getQuestRules turns into the second AI rule
		/// set.
		/// </summary>
		public SingleQuestDesc initVs (string _position, int _targetBall, int _ai1, int _ai2, int _ai3,
		                               int _rid1, int _rid2, int _rid3, bool type2 = false) {
			type = type2 ? "vs2" : "vs";
			position = _position;
			targetBall = _targetBall;
			rid1 = _rid1;
			rid2 = _rid2;
			rid3 = _rid3;
			return this;
		}

		/// <summary>
		/// Sets only the first-slot fields, which are the ones the tutorial branch of getQuestRules
		/// reads.
		/// </summary>
		public SingleQuestDesc initTutorial (string _position, int _targetBall, int _maxFoul, int _rid) {
			type = "tutorial";
			position = _position;
			targetBall = _targetBall;
			maxFoul1 = _maxFoul;
			rid1 = _rid;
			return this;
		}
		/// <summary>
		/// Without this call, g1, g2 and g3 keep the enum's default value.
		/// </summary>
		public SingleQuestDesc addFreeGadgets (Bill.Game.GADGET_ID _g1, Bill.Game.GADGET_ID _g2, Bill.Game.GADGET_ID _g3) {
			g1 = _g1;
			g2 = _g2;
			g3 = _g3;
			return this;
		}

		/// <summary>
		/// Every get* method maps complex 0 to the first slot, 1 to the second, and any other
		/// value, negative or above 2, to the third. For example, getRid(5) on a Loc1Table entry
		/// gives 8.
		/// </summary>
		public int getNeedPoints (int _complex) {
			if (_complex == 0) return needPoints1;
			if (_complex == 1) return needPoints2;
			return needPoints3;
		}

		public int getMaxFoul (int _complex) {
			if (_complex == 0) return maxFoul1;
			if (_complex == 1) return maxFoul2;
			return maxFoul3;
		}

		public int getRid (int _complex) {
			if (_complex == 0) return rid1;
			if (_complex == 1) return rid2;
			return rid3;
		}

		public Bill.Game.GADGET_ID getFreeGadget (int _complex) {
			if (_complex == 0) return g1;
			if (_complex == 1) return g2;
			return g3;
		}

		public int getAiComplex (int _complex) {
			return 1;
		}

	}

}
