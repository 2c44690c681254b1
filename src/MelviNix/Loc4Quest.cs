/*
 * The quest table under key "40": six "solid" entries with target balls 1, 1, 1, 3, 3 and 1, and
 * rid 1, 5 and 10, passing "solid" explicitly, which is the same as the default.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc4Quest : LocQuest {
		
		public Loc4Quest () {
			
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_4_1_1", 1, 1, 5, 10, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_4_1_2", 1, 1, 5, 10, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_4_1_3", 1, 1, 5, 10, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_4_1_4", 3, 1, 5, 10, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_4_1_5", 3, 1, 5, 10, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_4_1_6", 1, 1, 5, 10, "solid"));
		}
		
	}

}
