/*
 * The quest table under key "20": six "solid" entries with target balls 2, 3, 2, 2, 3 and 4, and
 * rid 1, 5 and 10. Each passes "solidLoc2", which createSolidQuest uses as the TaskDesc key in
 * place of the default "solid".
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc2Quest : LocQuest {
		
		public Loc2Quest () {
			
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_2_1_1", 2, 1, 5, 10, "solidLoc2"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_2_1_2", 3, 1, 5, 10, "solidLoc2"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_2_1_3", 2, 1, 5, 10, "solidLoc2"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_2_1_4", 2, 1, 5, 10, "solidLoc2"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_2_1_5", 3, 1, 5, 10, "solidLoc2"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_2_1_6", 4, 1, 5, 10, "solidLoc2"));
			
		}
		
	}

}
