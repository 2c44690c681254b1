namespace Bill.Game
{
    /// <summary>
    /// property selected for use; the previous one of its type is remembered
    /// </summary>
    public class CmdPropertySelected : Framework.CmdSingleton<CmdPropertySelected>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdPropertySelected() : base() { }



        GameProperty current;
        GameProperty previos;



        public GameProperty getCurrent() { return current; }
        public GameProperty getPrevios() { return previos; }



        public static CmdPropertySelected init(GameProperty _prop)
        {
            CmdPropertySelected cmd = Framework.CmdSingleton<CmdPropertySelected>.get() ?? new CmdPropertySelected();
            cmd.previos = GameProps.getSelectedByType(_prop.getType());
            cmd.current = _prop;
            return cmd;
        }
    }



    /// <summary>
    /// user asks to buy the property (shop)
    /// </summary>
    public class CmdPropertyBuyQ : Framework.CmdSingleton<CmdPropertyBuyQ>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdPropertyBuyQ() : base() { }



        GameProperty prop;



        public GameProperty getProperty() { return prop; }



        public static CmdPropertyBuyQ init(GameProperty _prop)
        {
            CmdPropertyBuyQ cmd = Framework.CmdSingleton<CmdPropertyBuyQ>.get() ?? new CmdPropertyBuyQ();
            cmd.prop = _prop;
            return cmd;
        }
    }



    /// <summary>
    /// the property has been bought
    /// </summary>
    public class CmdPropertyBuyed : Framework.CmdASingleton<CmdPropertyBuyed>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdPropertyBuyed() : base() { }



        GameProperty prop;



        public GameProperty getProperty() { return prop; }



        public static CmdPropertyBuyed init(GameProperty _prop)
        {
            CmdPropertyBuyed cmd = Framework.CmdASingleton<CmdPropertyBuyed>.get() ?? new CmdPropertyBuyed();
            cmd.prop = _prop;
            return cmd;
        }
    }



    /// <summary>
    /// the property became available for cash with the new rank
    /// </summary>
    public class CmdPropertyUnlocked : Framework.CmdSingleton<CmdPropertyUnlocked>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdPropertyUnlocked() : base() { }



        GameProperty prop;



        public GameProperty getProperty() { return prop; }



        public static CmdPropertyUnlocked init(GameProperty _prop)
        {
            CmdPropertyUnlocked cmd = Framework.CmdSingleton<CmdPropertyUnlocked>.get() ?? new CmdPropertyUnlocked();
            cmd.prop = _prop;
            return cmd;
        }
    }



    /// <summary>
    /// a sale: the property costs the action price till the next change; initNoAction ends it
    /// </summary>
    public class CmdPropertyWithActionPriceChanged : Framework.CmdSingleton<CmdPropertyWithActionPriceChanged>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdPropertyWithActionPriceChanged() : base() { }



        GameProperty prop;
        GameProperty prevProp;
        GamePrice actionPrice;



        public GameProperty getPropertyWithActionPrice() { return prop; }
        public GameProperty getPrevPropertyWithActionPrice() { return prevProp; }
        public GamePrice getActionPrice() { return actionPrice; }



        public static CmdPropertyWithActionPriceChanged init(GameProperty _prop, GamePrice _actionPrice)
        {
            CmdPropertyWithActionPriceChanged cmd = Framework.CmdSingleton<CmdPropertyWithActionPriceChanged>.get() ?? new CmdPropertyWithActionPriceChanged();
            cmd.prevProp = cmd.prop;
            cmd.prop = _prop;
            cmd.actionPrice = _actionPrice;
            return cmd;
        }

        public static CmdPropertyWithActionPriceChanged initNoAction()
        {
            return init(null, null);
        }
    }



    /// <summary>
    /// user activates a gadget in the game
    /// </summary>
    public class CmdNGadgetActivateRequest : Framework.CmdSingleton<CmdNGadgetActivateRequest>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdNGadgetActivateRequest() : base() { }



        GADGET_ID gid;



        public GADGET_ID getGadgetID() { return gid; }



        public static CmdNGadgetActivateRequest init(GADGET_ID _gid)
        {
            CmdNGadgetActivateRequest cmd = Framework.CmdSingleton<CmdNGadgetActivateRequest>.get() ?? new CmdNGadgetActivateRequest();
            cmd.gid = _gid;
            return cmd;
        }
    }



    /// <summary>
    /// pay the entry bid of an online mode
    /// Answered with CmdBuy4GameCurrencyA, itemId is this cmd
    /// </summary>
    public class CmdMakeBidQ : Framework.CmdSingleton<CmdMakeBidQ>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdMakeBidQ() : base() { }



        int bidVal;



        public int getBidVal() { return bidVal; }



        public static CmdMakeBidQ init(int _bidVal)
        {
            CmdMakeBidQ cmd = Framework.CmdSingleton<CmdMakeBidQ>.get() ?? new CmdMakeBidQ();
            cmd.bidVal = _bidVal;
            return cmd;
        }
    }



    /// <summary>
    /// buy one more try of the lost duel
    /// Answered with CmdBuy4GameCurrencyA, itemId is this cmd
    /// </summary>
    public class CmdBuy1P1ExtraQ : Framework.CmdSingleton<CmdBuy1P1ExtraQ>
    {
        public static readonly GamePrice PRICE = new GamePrice(5, GameCurrency.GOLD);

        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuy1P1ExtraQ() : base() { }



        public static CmdBuy1P1ExtraQ init()
        {
            return Framework.CmdSingleton<CmdBuy1P1ExtraQ>.get() ?? new CmdBuy1P1ExtraQ();
        }
    }



    /// <summary>
    /// buy the win of the current quest step
    /// Answered with CmdBuy4GameCurrencyA, itemId is this cmd
    /// </summary>
    public class CmdBuyGameModeSkipQ : Framework.CmdSingleton<CmdBuyGameModeSkipQ>
    {
        public static readonly GamePrice PRICE = new GamePrice(10, GameCurrency.GOLD);

        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuyGameModeSkipQ() : base() { }



        public static CmdBuyGameModeSkipQ init()
        {
            return Framework.CmdSingleton<CmdBuyGameModeSkipQ>.get() ?? new CmdBuyGameModeSkipQ();
        }
    }



    /// <summary>
    /// buy entry to the tournament mode before its start
    /// Answered with CmdBuyTourAccessA when paid
    /// </summary>
    public class CmdBuyTourAccessQ : Framework.CmdSingleton<CmdBuyTourAccessQ>
    {
        public static readonly GamePrice PRICE = new GamePrice(10, GameCurrency.GOLD);

        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuyTourAccessQ() : base() { }



        public static CmdBuyTourAccessQ init()
        {
            return Framework.CmdSingleton<CmdBuyTourAccessQ>.get() ?? new CmdBuyTourAccessQ();
        }
    }



    /// <summary>
    /// tournament entry paid
    /// </summary>
    public class CmdBuyTourAccessA : Framework.CmdASingleton<CmdBuyTourAccessA>
    {
        /// <summary>
        /// non pooled cmd!
        /// </summary>
        public CmdBuyTourAccessA() : base() { }



        public static CmdBuyTourAccessA init()
        {
            return Framework.CmdASingleton<CmdBuyTourAccessA>.get() ?? new CmdBuyTourAccessA();
        }
    }
}
