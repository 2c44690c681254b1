/*
 * Bridges the game's command bus to a billing client. The constructor registers handlers that turn
 * the bid, 1p1extra, skip and tour purchase commands into one CmdBuy4GameCurrencyQ. That handler
 * asks Bank for a lacking currency pot, debits the price and answers with CmdBuy4GameCurrencyA.
 * CASH and GOLD balances live in the inherited service under the ids "csh" and "gld". Credits,
 * successful debits, purchase callbacks and gameplus initialization all re-dispatch
 * CmdCurrencyCash or CmdCurrencyGold with the service's current balance. get() returns null until
 * the constructor has run once.
 */
using UnityEngine;
using com.renvoto.gameplus;
using com.renvoto.baselib;
using com.renvoto.baselib.misc;
using Framework;



namespace Bill.Game
{
    public class BillingGame : GpBillingClient
    {
        static BillingGame _inst;

        public BillingGame()
        {
            // Overwrites any earlier instance reference, so get() returns the most recently
            // constructed one.
            _inst = this;
            FW.addCmdListener<CmdBuy4GameCurrencyQ>(onCmdBuy4GameCurrencyQ);
            // The original command is passed on as the item id so the answer can be matched to it;
            // the bid price comes from the command itself, while the other three use their type's
            // fixed PRICE.
            FW.addCmdListener<CmdMakeBidQ>(_c => FW.dispatchCmd(CmdBuy4GameCurrencyQ.init(_c, "bid", new GamePrice(_c.getBidVal(), GameCurrency.CASH))));
            FW.addCmdListener<CmdBuy1P1ExtraQ>(_c => FW.dispatchCmd(CmdBuy4GameCurrencyQ.init(_c, "1p1extra", CmdBuy1P1ExtraQ.PRICE)));
            FW.addCmdListener<CmdBuyGameModeSkipQ>(_c => FW.dispatchCmd(CmdBuy4GameCurrencyQ.init(_c, "skip", CmdBuyGameModeSkipQ.PRICE)));
            FW.addCmdListener<CmdBuyTourAccessQ>(_c => FW.dispatchCmd(CmdBuy4GameCurrencyQ.init(_c, "tour", CmdBuyTourAccessQ.PRICE)));
        }
        /// <summary>
        /// return the singleton instance
        /// </summary>
        /// <returns>BillingGame singleton</returns>
        public static new BillingGame get()
        {
            return _inst;
        }

        public override void onInitialized(UnibillState result)
        {
            GuiView.StartScreenSocialScript.onBillingReady();
        }


        public override void onGameplusInitialized()
        {
            // Pushes both starting balances out as commands, GOLD first and then CASH, once the
            // gameplus layer reports it is ready.
            FW.dispatchCmd(CmdCurrencyGold.init(getBalance(GameCurrency.GOLD)));
            FW.dispatchCmd(CmdCurrencyCash.init(getBalance(GameCurrency.CASH)));
        }


        /// <summary>
        /// Other currencies return without touching the service or dispatching anything. The
        /// dispatched value is read back from the service after crediting rather than computed from
        /// amount, and the mode-completion flag is forwarded only for CASH.
        /// </summary>
        public void creditBalance(long amount, GameCurrency curr, bool bAwardForModeCompletion = false)
        {
            if (curr != GameCurrency.CASH && curr != GameCurrency.GOLD)
            {
                return;
            }

            string id = curr == GameCurrency.CASH ? "csh" : "gld";
            service.creditBalance(id, amount);

            if (curr == GameCurrency.CASH)
            {
                FW.dispatchCmd(CmdCurrencyCash.init(service.getCurrencyBalance(id), bAwardForModeCompletion));
            }
            else
            {
                FW.dispatchCmd(CmdCurrencyGold.init(service.getCurrencyBalance(id)));
            }
        }

        public void debitBalance(long amount, GameCurrency curr)
        {
            if (curr != GameCurrency.CASH && curr != GameCurrency.GOLD)
            {
                return;
            }

            string id = curr == GameCurrency.CASH ? "csh" : "gld";
            // Balance commands go out only when the service reports the debit succeeded; on false
            // nothing is dispatched.
            if (service.debitBalance(id, amount))
            {
                if (curr == GameCurrency.CASH)
                {
                    FW.dispatchCmd(CmdCurrencyCash.init(service.getCurrencyBalance(id), false));
                }
                else
                {
                    FW.dispatchCmd(CmdCurrencyGold.init(service.getCurrencyBalance(id)));
                }
            }
        }


        /// <summary>
        /// A null pot is only logged as a warning, and no purchase starts.
        /// </summary>
        public void initiatePurchase(PotOfCurrency _potToPurchase)
        {
            if (_potToPurchase != null)
            {
                service.initiatePurchase(_potToPurchase.getID());
            }
            else
            {
                BelvoNo.getMisc().debugLog("Billing:: try to buy null-pot!", LOG_COLOR.WARNING);
            }
        }


        public long getBalance(GameCurrency curr)
        {
            if (curr == GameCurrency.CASH)
            {
                return service.getCurrencyBalance("csh");
            }
            if (curr == GameCurrency.GOLD)
            {
                return service.getCurrencyBalance("gld");
            }
            // Currencies other than CASH and GOLD report a balance of 0.
            return 0;
        }
        
        
        public override void onCurrencyPurchased(string currencyId, long currencyBalance)
        {
            if ("csh" == currencyId)
            {
                FW.dispatchCmd(CmdCurrencyCash.init(currencyBalance, false));
            }
            else if ("gld" == currencyId)
            {
                FW.dispatchCmd(CmdCurrencyGold.init(currencyBalance));
            }
        }



        /// <summary>
        /// A zero price skips both the lacking check and the debit and answers success at once.
        /// Otherwise a pot from Bank means an ERR_GAMECURR_LACK answer carrying that pot with
        /// nothing debited; a null pot means the price is debited first and success is answered
        /// afterwards.
        /// </summary>
        private void onCmdBuy4GameCurrencyQ(CmdBuy4GameCurrencyQ _cmd)
        {
            if (_cmd.getPrice().getValue() != 0)
            {
                PotOfCurrency pot = Bank.get().getMinPotLacking(_cmd.getPrice());
                if (pot != null)
                {
                    FW.dispatchCmd(CmdBuy4GameCurrencyA.initPotLacking(_cmd.getItemId(), pot));
                    return;//buy: GameCurrency is not enough but we still can buy real currency
                }
                debitBalance(_cmd.getPrice().getValue(), _cmd.getPrice().getCurrency());
            }

            FW.dispatchCmd(CmdBuy4GameCurrencyA.init(_cmd.getItemId(), _cmd.getPrice()));
        }
        

    }
}
