/*
 * The quest table under key "10": five "simple" entries with target balls 1, 4, 2, 4 and 6, foul
 * limits 2, 1 and 0, and rid 1, 3 and 5 across complex 0 to 2.
 */
namespace MelviNix {
	using System.Collections.Generic;


	public class Loc1Quest : LocQuest {
		
		public Loc1Quest () {
			init ();
		}


		private List<SingleQuestDesc> init () {
			
			qDesc = new List<SingleQuestDesc>();

			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_1_1", 1, 2, 1, 0, 1, 3, 5));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_1_2", 4, 2, 1, 0, 1, 3, 5));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_1_3", 2, 2, 1, 0, 1, 3, 5));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_1_4", 4, 2, 1, 0, 1, 3, 5));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_1_5", 6, 2, 1, 0, 1, 3, 5));

			return qDesc;
			
		}
		
	}
}
