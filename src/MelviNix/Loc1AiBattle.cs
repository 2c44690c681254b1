/*
 * The quest table under key "12": three "vs" entries, each with target ball 3 and rid 1, 5 and 10
 * for complex 0, 1 and 2.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc1AiBattle : LocQuest {
		
		public Loc1AiBattle () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initVs ("Position_1_2_1", 3, 1, 2, 3, 1, 5, 10));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_1_2_2", 3, 1, 2, 3, 1, 5, 10));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_1_2_3", 3, 1, 2, 3, 1, 5, 10));
		}

	}
	
}
