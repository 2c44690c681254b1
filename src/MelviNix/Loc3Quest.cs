/*
 * The quest table under key "30": seven "solid" entries, all with target ball 2 and rid 1, 6 and
 * 12 across complex 0 to 2, using the default "solid" text key.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc3Quest : LocQuest {
		
		public Loc3Quest () {
			
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_3_1_1", 2, 1, 6, 12, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_3_1_2", 2, 1, 6, 12, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_3_1_3", 2, 1, 6, 12, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_3_1_4", 2, 1, 6, 12, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_3_1_5", 2, 1, 6, 12, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_3_1_6", 2, 1, 6, 12, "solid"));
			qDesc.Add (new SingleQuestDesc().initSolid ("Position_3_1_7", 2, 1, 6, 12, "solid"));
		}
		
	}

}
