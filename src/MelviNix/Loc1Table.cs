/*
 * The quest table under key "15": three "simple" entries with target balls 5, 6 and 6, foul limits
 * 2, 1 and 0, and rid 1, 5 and 8.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc1Table : LocQuest {
		
		public Loc1Table () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_2_1", 5, 2, 1, 0, 1, 5, 8));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_2_2", 6, 2, 1, 0, 1, 5, 8));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_1_2_3", 6, 2, 1, 0, 1, 5, 8));
		}
		
	}
	
}
