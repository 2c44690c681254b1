using UnityEngine;



namespace Bill.Game
{
    /// <summary>
    /// query billing to buy
    /// </summary>
    public class CmdCurencyBuyQ : Framework.CmdSingleton<CmdCurencyBuyQ>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdCurencyBuyQ() : base() { }



        GameCurrency curr;
        int amount;
        /// <summary>
        /// Amounts are indexed by a 0-based choice. An index outside 0..5 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static int[] GOLD_AMOUNTS = new int[] { 1, 2, 3, 4, 5, 6 };
        private static int[] CASH_AMOUNTS = new int[] { 1, 2, 3, 4, 5, 6 };



        public GameCurrency getCurrency() { return curr; }
        public int getAmount() { return amount; }



        public static CmdCurencyBuyQ init(GameCurrency _curr, int _i0based)
        {
            CmdCurencyBuyQ cmd = Framework.CmdSingleton<CmdCurencyBuyQ>.get() ?? new CmdCurencyBuyQ();
            cmd.curr = _curr;
            // Any currency other than GOLD uses the cash table.
            cmd.amount = _curr == GameCurrency.GOLD ? GOLD_AMOUNTS[_i0based] : CASH_AMOUNTS[_i0based];
            return cmd;
        }
    }
    /// <summary>
    /// opponent got new cue from billing
    /// </summary>
    public class CmdOppCueChanged : Framework.CmdSingleton<CmdOppCueChanged>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdOppCueChanged() : base() { }



        GamePropertyCue cue;



        public GamePropertyCue getCue() { return cue; }



        public static CmdOppCueChanged init(GamePropertyCue _cue)
        {
            CmdOppCueChanged cmd = Framework.CmdSingleton<CmdOppCueChanged>.get() ?? new CmdOppCueChanged();
            cmd.cue = _cue;
            return cmd;
        }
    }



    /// <summary>
    /// user got to bank ctrls.bankOpen()
    /// </summary>
    public class CmdBankOpen : Framework.CmdSingleton<CmdBankOpen>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBankOpen() : base() { }



        /// <summary>
        /// Bank open and close commands carry no data; only their dispatch matters.
        /// </summary>
        public static CmdBankOpen init()
        {
            return Framework.CmdSingleton<CmdBankOpen>.get() ?? new CmdBankOpen();
        }
    }



    /// <summary>
    /// user closed bank and got back ctrls.bankClose()
    /// </summary>
    public class CmdBankClose : Framework.CmdSingleton<CmdBankClose>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBankClose() : base() { }



        public static CmdBankClose init()
        {
            return Framework.CmdSingleton<CmdBankClose>.get() ?? new CmdBankClose();
        }
    }
}
