/*
 * The table under key "00": three tutorial entries with target balls 1, 2 and 2, foul limits 10, 0
 * and 0, and rid 1 each.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class TutorialQuestDesc : LocQuest {
		
		public TutorialQuestDesc () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initTutorial ("Position_0_0_1", 1, 10, 1));
			qDesc.Add (new SingleQuestDesc().initTutorial ("Position_0_0_2", 2, 0, 1));
			qDesc.Add (new SingleQuestDesc().initTutorial ("Position_0_0_3", 2, 0, 1));
		}
		
	}
	
}
