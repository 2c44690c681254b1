/*
 * Defines seven quests for this location in a new qDesc list, which replaces any list set by the
 * LocQuest constructor. Each entry is built with initPoints from a position name, a count, three
 * increasing values and the shared 1, 3, 5 tail, in Add order.
 */
using UnityEngine;
using Bill.Game;

namespace MelviNix {
    public class Loc4Points : LocQuest {
        public Loc4Points() {
            qDesc = new System.Collections.Generic.List<SingleQuestDesc>();
            qDesc.Add(new SingleQuestDesc().initPoints("Position_4_3_1", 6, 150, 250, 300, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_4_3_2", 6, 100, 200, 300, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_4_3_3", 8, 200, 300, 400, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_4_3_4", 8, 250, 350, 450, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_4_3_5", 8, 300, 400, 500, 1, 3, 5));
            // The last two positions use a count of 12 and much larger values. Each also chains
            // addFreeGadgets with three GADGET_ID.SUPER entries on the description that initPoints
            // returns.
            qDesc.Add(new SingleQuestDesc().initPoints("Position_4_3_6", 12, 700, 1000, 1400, 1, 3, 5).addFreeGadgets(GADGET_ID.SUPER, GADGET_ID.SUPER, GADGET_ID.SUPER));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_4_3_7", 12, 800, 1200, 1500, 1, 3, 5).addFreeGadgets(GADGET_ID.SUPER, GADGET_ID.SUPER, GADGET_ID.SUPER));
        }
    }
}
