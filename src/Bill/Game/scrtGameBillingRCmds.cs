using UnityEngine;
using com.renvoto.baselib;




namespace Bill.Game
{
    /// <summary>
    /// query shop to buy something for REAL currency
    /// </summary>
    public class CmdBuy4RealCurrencyQ : Framework.CmdSingleton<CmdBuy4RealCurrencyQ>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuy4RealCurrencyQ() : base() { }



        /// <summary>
        /// The pot of currency the user asked to buy with real money.
        /// </summary>
        PotOfCurrency pot;



        public PotOfCurrency getPot() { return pot; }


        /// <summary>
        /// dispatch this to buy real currency
        /// </summary>
        /// <param name="_pot">pot to buy</param>
        /// <returns>the command</returns>
        public static CmdBuy4RealCurrencyQ init(PotOfCurrency _pot)
        {
            CmdBuy4RealCurrencyQ cmd = Framework.CmdSingleton<CmdBuy4RealCurrencyQ>.get() ?? new CmdBuy4RealCurrencyQ();
            cmd.pot = _pot;
            return cmd;
        }
    }

    /// <summary>
    /// respont on CmdBuy4RealCurrencyQ
    /// </summary>
    public class CmdBuy4RealCurrencyA : Framework.CmdASingleton<CmdBuy4RealCurrencyA>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuy4RealCurrencyA() : base() { }



        PotOfCurrency pot;

        public PotOfCurrency getPot() { return pot; }


        /// <summary>
        /// _itemId is the store item id; it is mapped back to its pot through
        /// PotOfCurrency.getById.
        /// </summary>
        public static CmdBuy4RealCurrencyA init(string _itemId)
        {
            CmdBuy4RealCurrencyA cmd = Framework.CmdASingleton<CmdBuy4RealCurrencyA>.get() ?? new CmdBuy4RealCurrencyA();
            cmd.pot = PotOfCurrency.getById(_itemId);
            return cmd;
        }
    }
}
