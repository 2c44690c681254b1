/*
 * Plain data holder for one quest's settings. The QuestRules constructor reads its condition,
 * target balls, foul limit, needed points, start types and placers. rid, questDesc, position and
 * freeGadget are not read there.
 */
using Bill.Game;

namespace Rules
{
    public class QuestRulesDesc
    {
        public int rid;
        public int needPoints;
        public string questDesc;
        public string position;
        public StartType normalStartType;
        public StartType foulStartType;
        public BallPlacer normalBallPlacer;
        public BallPlacer foulBallPlacer;
        public Rules.Condition condition;
        public int targetBall;
        public int targetBallStripe;
        public int maxFoul;
        public GADGET_ID freeGadget;
    }
}
