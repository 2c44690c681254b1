using UnityEngine;
using com.renvoto.baselib;




namespace Bill.Game
{
    /// <summary>
    /// Buy anything on local clientside
    /// Can respond with CmdBuy4GameCurrencyA
    /// </summary>
    public class CmdBuy4GameCurrencyQ : Framework.CmdSingleton<CmdBuy4GameCurrencyQ>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuy4GameCurrencyQ() : base() { }



        /// <summary>
        /// Opaque to this class. BillingGame passes the originating request command here.
        /// </summary>
        object itemId;
        string title;
        GamePrice price;


        public object getItemId() { return itemId; }
        public string getTitle() { return title; }
        public GamePrice getPrice() { return price; }


        /// <summary>
        /// _title is a short label chosen by the dispatcher, such as "bid" or "skip".
        /// </summary>
        public static CmdBuy4GameCurrencyQ init(object _itemId, string _title, GamePrice _price)
        {
            CmdBuy4GameCurrencyQ cmd = Framework.CmdSingleton<CmdBuy4GameCurrencyQ>.get() ?? new CmdBuy4GameCurrencyQ();
            cmd.itemId = _itemId;
            cmd.title = _title;
            cmd.price = _price;
            return cmd;
        }
    }



    /// <summary>
    /// Buy answer to CmdBuy4GameCurrencyQ
    /// </summary>
    public class CmdBuy4GameCurrencyA : Framework.CmdASingleton<CmdBuy4GameCurrencyA>
    {
        /// <summary>
        /// GameCurrency error. lackingPot is set - offer to buy this
        /// </summary>
        public const int ERR_GAMECURR_LACK = 1;
        /// <summary>
        /// a resource/item/service purchased
        /// </summary>
        object itemId;
        /// <summary>
        /// buy price
        /// </summary>
        GamePrice price;
        /// <summary>
        /// pot with currency not enough to buy the item
        /// </summary>
        PotOfCurrency lackingPot;



        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuy4GameCurrencyA() : base() { }
        
        public object getItemId() { return itemId; }
        public GamePrice getPrice() { return price; }
        /// <summary>
        /// the lacking currency pot
        /// </summary>
        /// <returns>PotOfCurrency</returns>
        public PotOfCurrency getErrPotLacking() { return lackingPot; }



        /// <summary>
        /// Success answer. BillingGame sends it after the debit, or directly when the price is
        /// zero.
        /// </summary>
        public static CmdBuy4GameCurrencyA init(object _itemId, GamePrice _price)
        {
            CmdBuy4GameCurrencyA cmd = Framework.CmdASingleton<CmdBuy4GameCurrencyA>.get() ?? new CmdBuy4GameCurrencyA();
            cmd.init(true);
            cmd.itemId = _itemId;
            cmd.price = _price;
            return cmd;
        }

        public static CmdBuy4GameCurrencyA initPotLacking(object _itemId, PotOfCurrency _lackingPot)
        {
            CmdBuy4GameCurrencyA cmd = Framework.CmdASingleton<CmdBuy4GameCurrencyA>.get() ?? new CmdBuy4GameCurrencyA();
            // Error answer with code ERR_GAMECURR_LACK and the pot to offer. The price is not
            // assigned on this path.
            cmd.error(null, ERR_GAMECURR_LACK);
            cmd.lackingPot = _lackingPot;
            cmd.itemId = _itemId;
            return cmd;
        }
    }
}
