/*
 * The quest table under key "35": five "simple" entries on the Position_2_5 positions, with target
 * balls 3, 4, 7, 9 and 8, foul limits 2, 1 and 0, and rid 1, 5 and 8.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc3Table : LocQuest {
		
		public Loc3Table () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_2_5_1", 3, 2, 1, 0, 1, 5, 8));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_2_5_2", 4, 2, 1, 0, 1, 5, 8));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_2_5_3", 7, 2, 1, 0, 1, 5, 8));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_2_5_4", 9, 2, 1, 0, 1, 5, 8));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_2_5_5", 8, 2, 1, 0, 1, 5, 8));
		}
		
	}
	
}
