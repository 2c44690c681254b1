/*
 * The quest table under key "42": three "vs2" entries with target balls 6, 4 and 6, and rid 1, 5
 * and 10.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc4AiBattle : LocQuest {
		
		public Loc4AiBattle () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initVs ("Position_4_2_1", 6, 1, 2, 3, 1, 5, 10, true));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_4_2_2", 4, 1, 2, 3, 1, 5, 10, true));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_4_2_3", 6, 1, 2, 3, 1, 5, 10, true));
		}
		
	}
	
}
