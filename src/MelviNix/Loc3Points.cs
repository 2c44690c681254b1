/*
 * Follows the same pattern for six positions. A fresh qDesc list gets one initPoints entry per
 * position, each with a count, three increasing values and the shared 1, 3, 5 tail. Position_3_3_1
 * ends up at index 0.
 */
using UnityEngine;
using Bill.Game;

namespace MelviNix {
    public class Loc3Points : LocQuest {
        public Loc3Points() {
            qDesc = new System.Collections.Generic.List<SingleQuestDesc>();
            
            qDesc.Add(new SingleQuestDesc().initPoints("Position_3_3_1", 8, 200, 350, 500, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_3_3_2", 7, 150, 250, 350, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_3_3_3", 6, 100, 150, 200, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_3_3_4", 9, 200, 400, 600, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_3_3_5", 6, 100, 200, 250, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_3_3_6", 8, 200, 300, 350, 1, 3, 5));
        }
    }
}
