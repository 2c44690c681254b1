/*
 * Defines payload commands for achievements, currency balances, energy, rank and experience. Each
 * init or deserialize takes the instance from Framework.CmdSingleton<T>.get(), or a new one when
 * that is null, and overwrites its fields in place, so a reference kept from an earlier call can
 * see its values change. CmdRank and CmdXP hold a main level plus a secondary counter that rolls
 * over into the next main level at a per-level maximum. Both serialize that pair as
 * "main.secondary".
 */
using UnityEngine;
using com.renvoto.baselib;




namespace Bill.Game
{
    /// <summary>
    /// set achievement progress
    /// </summary>
    public class CmdAchiSetProgr : Framework.CmdSingleton<CmdAchiSetProgr>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdAchiSetProgr() : base() { }



        int achiID;
        int progress;
        bool bCompleted;


        public int getAchiID() { return achiID; }
        public int getProgress() { return progress; }
        public bool getIsCompleted() { return bCompleted; }


        public static CmdAchiSetProgr init(int _achiID, int _progress, bool _bCompleted)
        {
            CmdAchiSetProgr cmd = Framework.CmdSingleton<CmdAchiSetProgr>.get() ?? new CmdAchiSetProgr();
            cmd.achiID = _achiID;
            cmd.progress = _progress;
            cmd.bCompleted = _bCompleted;
            return cmd;
        }
    }

    /// <summary>
    /// new achievement assigned
    /// </summary>
    public class CmdAchiAssigned : Framework.CmdSingleton<CmdAchiAssigned>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdAchiAssigned() : base() { }



        int achiID;
        int progress;


        public int getAchiID() { return achiID; }
        public int getProgress() { return progress; }


        public static CmdAchiAssigned init(int _achiID, int _progress)
        {
            CmdAchiAssigned cmd = Framework.CmdSingleton<CmdAchiAssigned>.get() ?? new CmdAchiAssigned();
            cmd.achiID = _achiID;
            cmd.progress = _progress;
            return cmd;
        }
    }

    public class CmdCurrencyCash : Framework.CmdSingleton<CmdCurrencyCash>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdCurrencyCash() : base() { }



        long value;
        /// <summary>
        /// Set only through init; creditBalance is a caller that can pass true here.
        /// </summary>
        bool bAwardForModeCompletion;



        public long getValue() { return value; }
        public bool getIsCashChangedBecauseOfModeCompletion() { return bAwardForModeCompletion; }



        public static CmdCurrencyCash init(long _value, bool _bAwardForModeCompletion = false)
        {
            CmdCurrencyCash cmd = Framework.CmdSingleton<CmdCurrencyCash>.get() ?? new CmdCurrencyCash();
            cmd.value = _value;
            cmd.bAwardForModeCompletion = _bAwardForModeCompletion;
            return cmd;
        }
    }



    public class CmdCurrencyGold : Framework.CmdSingleton<CmdCurrencyGold>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdCurrencyGold() : base() { }



        long value;



        public long getValue() { return value; }



        public static CmdCurrencyGold init(long _value)
        {
            CmdCurrencyGold cmd = Framework.CmdSingleton<CmdCurrencyGold>.get() ?? new CmdCurrencyGold();
            cmd.value = _value;
            return cmd;
        }
    }



    public class CmdEnergy : Framework.CmdSingleton<CmdEnergy>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdEnergy() : base() { }



        const int ENERGY_MAX = 10;
        int energy;



        public int getEnergy() { return energy; }



        public static CmdEnergy init(int _energy)
        {
            CmdEnergy cmd = Framework.CmdSingleton<CmdEnergy>.get() ?? new CmdEnergy();
            cmd.energy = _energy;
            return cmd;
        }
    }



    public class CmdRank : Framework.CmdSingleton<CmdRank>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdRank() : base() { }



        int dLevelMain;
        int dLevelSecondary;



        /// <summary>
        /// Secondary capacity per main level, indexed by main level; levels at or past the end of
        /// the table use 5. Example: main 0 allows 1 step, main 1 allows 4.
        /// </summary>
        static readonly int[] LEVEL_WIDTH = { 1, 4, 4, 4, 4, 4, 4, 5, 4, 5, 5, 5, 4, 5, 4, 5 };
        
        public int getLevel() { return dLevelMain; }
        public int getLevelSec() { return dLevelSecondary; }
        public int getLevelSecMax() { return dLevelMain < LEVEL_WIDTH.Length ? LEVEL_WIDTH[dLevelMain] : 5; }



        public static CmdRank init(int _dLevelMain, int _dLevelSecondary)
        {
            CmdRank cmd = Framework.CmdSingleton<CmdRank>.get() ?? new CmdRank();
            cmd.dLevelMain = _dLevelMain;
            cmd.dLevelSecondary = _dLevelSecondary;
            return cmd;
        }

        /// <summary>
        /// inc the rank
        /// </summary>
        /// <returns>levelMain was incremented</returns>
        public bool increment()
        {
            // Pre-increments secondary and takes only one step per call. From (1,3) with a maximum
            // of 4 the counter reaches 4, resets to 0 and main becomes 2, returning true; from
            // (1,2) it becomes (1,3) and returns false.
            if (++dLevelSecondary >= getLevelSecMax())
            {
                dLevelSecondary = 0;
                dLevelMain++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// serialize to string
        /// </summary>
        public string serialize()
        {
            // Produces text such as "3.2", the form deserialize parses.
            return dLevelMain.ToString() + "." + dLevelSecondary.ToString();
        }



        public static CmdRank deserialize(string _str)
        {
            CmdRank cmd = Framework.CmdSingleton<CmdRank>.get() ?? new CmdRank();
            // Debug builds ignore the input and always yield main 16, secondary 0.
            if (UnityEngine.Debug.isDebugBuild)
            {
                cmd.dLevelMain = 16;
                cmd.dLevelSecondary = 0;
                return cmd;
            }
            if (_str == null || _str.Length == 0)
            {
                cmd.dLevelMain = cmd.dLevelSecondary = 0;
            }
            else
            {
                // A string without a dot leaves both fields as they were, so a reused instance
                // keeps its old values. Non-numeric parts make Convert.ToInt32 throw a
                // FormatException.
                int i = _str.IndexOf(".");
                if (i != -1)
                {
                    cmd.dLevelMain = System.Convert.ToInt32(_str.Substring(0, i));
                    cmd.dLevelSecondary = System.Convert.ToInt32(_str.Substring(i + 1));
                }
            }
            return cmd;
        }
    }



    public class CmdXP : Framework.CmdSingleton<CmdXP>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdXP() : base() { }



        int dLevelMain;
        int dLevelSecondary;



        public int getLevel() { return dLevelMain; }
        public int getLevelSec() { return dLevelSecondary; }
        /// <summary>
        /// Capacity grows by 8 per main level: 15 at level 1, 23 at level 2, 31 at level 3.
        /// </summary>
        public int getLevelSecMax() { return 15 + 8 * (getLevel() - 1); }



        public void increase(int _delta)
        {
            dLevelSecondary += _delta;
            // Loops so one large delta can cross several levels. Example: (1,10) plus 30 gives 40,
            // then 40-15=25 at level 2, then 25-23=2 at level 3.
            while (dLevelSecondary >= getLevelSecMax())
            {
                dLevelSecondary -= getLevelSecMax();
                dLevelMain++;
            }
        }

        /// <summary>
        /// Flattens the pair to a total one higher than the zero-based count initByScalar accepts:
        /// (3,2) gives 1+2+15+23=41.
        /// </summary>
        public int getScalarValue()
        {
            int i = 1 + dLevelSecondary;
            for (int l = 1; l < dLevelMain; l++)
            {
                i += 15 + 8 * (l - 1);
            }
            return i;
        }

        public static CmdXP initByScalar(int _xp0based)
        {
            CmdXP cmd = Framework.CmdSingleton<CmdXP>.get() ?? new CmdXP();
            cmd.dLevelMain = 1;
            cmd.dLevelSecondary = _xp0based;
            // Each pass subtracts the current level's width and then increments the level, since
            // the post-increment yields the old level for the width. Example: 40 becomes 25 at
            // level 2, then 2 at level 3. So initByScalar(40) is (3,2), and
            // initByScalar(getScalarValue()-1) rebuilds the same pair.
            for (; cmd.dLevelSecondary >= 15 + 8 * (cmd.dLevelMain - 1); cmd.dLevelSecondary -= 15 + 8 * (cmd.dLevelMain++ - 1)) { }
            return cmd;
        }

        public static CmdXP initByPair(int _dLevelMain, int _dLevelSecondary)
        {
            CmdXP cmd = Framework.CmdSingleton<CmdXP>.get() ?? new CmdXP();
            cmd.dLevelMain = _dLevelMain;
            cmd.dLevelSecondary = _dLevelSecondary;
            return cmd;
        }


        /// <summary>
        /// serialize to string
        /// </summary>
        public string serialize()
        {
            return dLevelMain.ToString() + "." + dLevelSecondary.ToString();
        }


        public static CmdXP deserialize(string _str)
        {
            CmdXP cmd = Framework.CmdSingleton<CmdXP>.get() ?? new CmdXP();
            // Null or empty input starts at level 1, secondary 0, and unlike CmdRank there is no
            // debug-build override; a string without a dot keeps the current field values.
            if (_str != null && _str.Length > 0)
            {
                int i = _str.IndexOf(".");
                if (i != -1)
                {
                    cmd.dLevelMain = System.Convert.ToInt32(_str.Substring(0, i));
                    cmd.dLevelSecondary = System.Convert.ToInt32(_str.Substring(i + 1));
                }
            }
            else
            {
                cmd.dLevelMain = 1;
                cmd.dLevelSecondary = 0;
            }
            return cmd;
        }
    }
}
