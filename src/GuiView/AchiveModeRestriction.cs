using System.Collections.Generic;
using Achive;
using Bill.Game;
using Framework;

namespace GuiView
{


    /// <summary>
    /// hight quest id means that lower quests are achived
    /// </summary>
    public class AchiveModeRestriction:EventDispatcher
    {
        /// <summary>
        /// Holds the achievement id needed to unlock each mode per location; a mode without an
        /// entry is never restricted.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> rest = new Dictionary<int,Dictionary<int,int>>();         //key = locationID, value_key=modeID, value_value = assiged for restr queID
        private int maxAchiID = -1;
        private int currLoc = -1;
        private bool first = true;

        public AchiveModeRestriction()
        {
            rest[1] = new Dictionary<int, int>();
            rest[1][0] = 0;
            rest[1][1] = 5;
            rest[1][2] = 7;
            rest[1][3] = 11;
            rest[1][7] = 9;
            // A requirement of 0 is met as soon as any achievement with id 0 or higher has been
            // assigned.
            rest[1][6] = 0;                         // do not count ttthis for the New Member mopde - can not be locked at all

            rest[2] = new Dictionary<int, int>();
            rest[2][4] = 0;

            // mode I reserved for the period events - the nevermind if it's unlocked or not
            rest[3] = new Dictionary<int, int>();
            rest[3][5] = 0;

            FW.addCmdListener<CmdAchiAssigned>(onCmdAchiAssigned);
            FW.addCmdListener<CmdAchivementComplete>(onCmdAchivementComplete);
        }

        public bool isModeRestricred(int _loc, int _mode)
        {
            // Restrictions apply only to the current highest location; other locations report
            // unrestricted.
            if (currLoc != _loc)
                return false;
            if (!rest.ContainsKey(_loc))
                return false;
            if (!rest[_loc].ContainsKey(_mode))
                return false;

            int restAch = rest[_loc][_mode];
            // Achievement ids are ordered, so reaching a higher id counts as meeting all lower
            // requirements.
            if (maxAchiID >= restAch)
                return false;
            return true;
        }

        void onCmdAchivementComplete(CmdAchivementComplete _cmd)
        {
            // After the first completed achievement, later assignments count as new unlocks rather
            // than loading state.
            first = false;
        }

        void onCmdAchiAssigned(CmdAchiAssigned _cmd)
        {
            int loc = Bill.Game.Game.get().getHighLocation().getID();
            // if this is a new location - restore the achiveQuests
            if (loc != currLoc)
            {
                // The highest id seen is reset when the highest location changes, so ids from an
                // earlier location do not unlock modes here.
                maxAchiID = -1;
                currLoc = loc;
            }

            // update max achive ID
            if (_cmd.getAchiID() > maxAchiID)
                maxAchiID = _cmd.getAchiID();


            
            if (!rest.ContainsKey(loc))
                return;

            // if this is the loading assignment - do nothing
            if (!first)
            {
                // otherwise - check if the assigned acive is restricting
                foreach (var itm in rest[loc])
                {
                    // An unlock is sent only when the assigned id equals a mode's requirement
                    // exactly; ids skipped over send nothing.
                    if (itm.Value == _cmd.getAchiID())
                        FW.dispatchCmd(CmdModeUnlockedByAchive.init(currLoc, itm.Key));
                }
            }
        }

    }
    


    public class CmdModeUnlockedByAchive:CmdSingleton<CmdModeUnlockedByAchive>
    {
        public int modeId;
        public int locId;

        public static CmdModeUnlockedByAchive init(int _locId, int _modeId)
        {
            // One command instance is reused whenever it exists, so its fields are overwritten by
            // each init.
            CmdModeUnlockedByAchive cmd = CmdModeUnlockedByAchive.get() ?? new CmdModeUnlockedByAchive();
            cmd.modeId = _modeId;
            cmd.locId = _locId;
            return cmd;
        }
    }
}
