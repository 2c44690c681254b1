/*
 * The quest table under key "22": three "vs" entries with target balls 3, 4 and 3, and rid 1, 5
 * and 10.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc2AiBattle : LocQuest {
		
		public Loc2AiBattle () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initVs ("Position_2_2_1", 3, 1, 2, 3, 1, 5, 10));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_2_2_2", 4, 1, 2, 3, 1, 5, 10));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_2_2_3", 3, 1, 2, 3, 1, 5, 10));
		}
		
	}
	
}
