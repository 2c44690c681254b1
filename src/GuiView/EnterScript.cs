using Framework;
using Bill.Game;

namespace GuiView
{
	public class EnterScript
	{
		static private EnterScript	singleton;
		
		public EnterScript()
		{
			// Only the first instance constructed becomes the one returned by get().
			singleton = singleton ?? this;
			FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
			FW.addCmdListener<CmdBuy4GameCurrencyA>(onCmdBuy4GameCurrencyA);
		}
		
		static public EnterScript get()
		{
			return singleton;
		}
		
		public bool checkEnterBid(GameMode _mode)  {
			if(_mode.getID() != 6) return true;
			if(_mode.getParent().getID() == 1) return true;
			
			int v;
			GameCurrency c;
			_mode.getAwardCurrency(out v, out c);
			
			// The award is halved and truncated: v = 1000 gives 500, v = 999 gives 499.
			int val = (int)((float)v/2);
			
			// The bid is always checked in CASH, whatever currency getAwardCurrency put in c.
			PotOfCurrency pot = Bank.get().getMinPotLacking(new GamePrice(val, GameCurrency.CASH));
			if(pot == null) return true; 
			
			IWndTransform wt = Window.stage.FindWnd("moneyBuy");
			wt.hasParent = true;
			(wt.window as WndMoneyBuy).setParams(pot, val);
			
			return false;
		}
		
		private void onCmdGameModeStartReq(CmdGameModeStartReq _cmd)
		{
			if(_cmd.getMode().getID() != 6) return;
			if(_cmd.getMode().getParent().getID() == 1) return;
			
			int v;
			GameCurrency c;
			_cmd.getMode().getAwardCurrency(out v, out c);
			
			int val = (int)((float)v/2);
			// Debug builds bid 0, so the bid check never blocks testing.
			FW.dispatchCmd(CmdMakeBidQ.init(UnityEngine.Debug.isDebugBuild ? 0 : val));
		}

		private void onCmdBuy4GameCurrencyA(CmdBuy4GameCurrencyA _cmd)
		{
			if(_cmd.getResult()) return;
			if(!(_cmd.getItemId() is CmdMakeBidQ)) return;
			
			if(_cmd.getErrorCode() == 1)
			{
				// The state is switched to the lobby before the money window is opened.
				FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
				PotOfCurrency	pot = _cmd.getErrPotLacking();
				
				//show shop
				IWndTransform wt = Window.stage.FindWnd("moneyBuy");
				wt.hasParent = true;
				(wt.window as WndMoneyBuy).setParams(pot, (_cmd.getItemId() as CmdMakeBidQ).getBidVal());
			}
		}
	}
}
