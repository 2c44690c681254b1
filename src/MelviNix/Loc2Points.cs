/*
 * Defines the five quests of this location. The constructor builds a new qDesc list, replacing
 * whatever list the LocQuest constructor left, and adds one SingleQuestDesc per position through
 * initPoints. Each entry's list index follows its Add order.
 */
using UnityEngine;
using Bill.Game;

namespace MelviNix {
    public class Loc2Points : LocQuest {
        public Loc2Points() {
            qDesc = new System.Collections.Generic.List<SingleQuestDesc>();
            qDesc.Add(new SingleQuestDesc().initPoints("Position_2_3_1", 6, 100, 300, 500, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_2_3_2", 6, 150, 200, 250, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_2_3_3", 8, 200, 350, 600, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_2_3_4", 6, 100, 200, 300, 1, 3, 5));
            qDesc.Add(new SingleQuestDesc().initPoints("Position_2_3_5", 6, 150, 200, 300, 1, 3, 5));
        }
    }
}
