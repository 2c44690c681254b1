/*
 * Defines commands that mark a game starting, request a game mode to begin, swap the opponent AI,
 * and report how a mode ended. All but CmdGameStarted fill the instance from
 * Framework.CmdSingleton<T>.get(), falling back to a new one, and overwrite its fields.
 * CmdGameStarted always constructs a fresh instance.
 */
using UnityEngine;




namespace Bill.Game
{
    public class CmdGameStarted : Framework.CmdSingleton<CmdGameStarted>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdGameStarted() : base() { }



        public static CmdGameStarted init()
        {
            return new CmdGameStarted();
        }
    }



    /// <summary>
    /// use positive number to report that it is my turn
    /// </summary>
    public class CmdGameModeStartReq : Framework.CmdSingleton<CmdGameModeStartReq>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdGameModeStartReq() : base() { }



        /// <summary>
        /// init writes all three fields, so a reused instance keeps nothing from its previous
        /// request.
        /// </summary>
        GameMode mode;
        bool isVwrMoveFirst;
        int rand0;



        public GameMode getMode() { return mode; }
        public bool getIsVwrMoveFirst() { return isVwrMoveFirst; }
        public int getRand0() { return rand0; }



        /// <summary>
        /// With only a mode given, the viewer moves first and rand0 is 0.
        /// </summary>
        public static CmdGameModeStartReq init(GameMode _mode, bool _bFirst = true, int _rand0 = 0)
        {
            CmdGameModeStartReq cmd = Framework.CmdSingleton<CmdGameModeStartReq>.get() ?? new CmdGameModeStartReq();
            cmd.mode = _mode;
            cmd.isVwrMoveFirst = _bFirst;
            cmd.rand0 = _rand0;
            return cmd;
        }
    }
    /// <summary>
    /// used for testing only via boost*try
    /// </summary>
    public class CmdGameSwapOpponentAi : Framework.CmdSingleton<CmdGameSwapOpponentAi>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdGameSwapOpponentAi() : base() { }



        /// <summary>
        /// Sets no fields; the command carries no payload.
        /// </summary>
        public static CmdGameSwapOpponentAi init()
        {
            CmdGameSwapOpponentAi cmd = Framework.CmdSingleton<CmdGameSwapOpponentAi>.get() ?? new CmdGameSwapOpponentAi();
            return cmd;
        }
    }
    /// <summary>
    /// notscript
    /// </summary>
    public class CmdGameModeEndNot : Framework.CmdSingleton<CmdGameModeEndNot>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdGameModeEndNot() : base() { }



        /// <summary>
        /// Values start at 1, so a STATUS holding 0 matches no named status.
        /// </summary>
        public enum STATUS
        {
            COMPLETED = 1, FAILED = 2, DRAW = 3
        }



        GameMode mode;
        STATUS status;
        string statusText;
        int cashBonus;


        public GameMode getMode() { return mode; }
        public CmdGameModeEndNot.STATUS getStatus() { return status; }
        public string getStatusText() { return statusText; }
        public int getCashBonus() { return cashBonus; }



        /// <summary>
        /// cashBonus defaults to 0, and the status text is stored as given, including null.
        /// </summary>
        public static CmdGameModeEndNot init(GameMode _mode, STATUS _status, string _statusText, int _cashBonus = 0)
        {
            CmdGameModeEndNot cmd = Framework.CmdSingleton<CmdGameModeEndNot>.get() ?? new CmdGameModeEndNot();
            cmd.mode = _mode;
            cmd.status = _status;
            cmd.statusText = _statusText;
            cmd.cashBonus = _cashBonus;
            return cmd;
        }
    }
}
