/*
 * The quest table under key "45": five "simple" entries with targets 7, 4, 6, 8 and 12, and rid 2,
 * 4 and 6. The second and third entries give GUIDELINE as the free gadget at complex 0 only, and
 * the enum value 0 at complex 1 and 2.
 */
namespace MelviNix {
	using System.Collections.Generic;
	
	
	public class Loc4Table : LocQuest {
		
		public Loc4Table () {
			qDesc = new List<SingleQuestDesc>();
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_4_5_1", 7, 2, 1, 0, 2, 4, 6));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_4_5_2", 4, 2, 1, 0, 2, 4, 6).addFreeGadgets(Bill.Game.GADGET_ID.GUIDELINE, 0, 0));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_4_5_3", 6, 2, 1, 0, 2, 4, 6).addFreeGadgets(Bill.Game.GADGET_ID.GUIDELINE, 0, 0));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_4_5_4", 8, 2, 1, 0, 2, 4, 6));
			qDesc.Add (new SingleQuestDesc().initSimple ("Position_4_5_5", 12, 2, 1, 0, 2, 4, 6));
		}
		
	}
	
}
