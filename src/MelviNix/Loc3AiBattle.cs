/*
 * The quest table under key "32": three entries whose final true argument makes them "vs2", giving
 * RULES_AI_SIMPLE2 and "vs2" text, with targets 4, 6 and 6.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc3AiBattle : LocQuest {
		
		public Loc3AiBattle () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initVs ("Position_3_2_1", 4, 1, 2, 3, 1, 5, 10, true));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_3_2_2", 6, 1, 2, 3, 1, 5, 10, true));
			qDesc.Add (new SingleQuestDesc().initVs ("Position_3_2_3", 6, 1, 2, 3, 1, 5, 10, true));
		}
		
	}
	
}
