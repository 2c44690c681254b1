/*
 * Handles a request to buy a game property. When Bank.getMinPotLacking returns null for the price,
 * it shows the cue, ball or table confirmation menu. That request is kept in cmd until a button is
 * pressed, and the accept button forwards it as a CmdBuy4GameCurrencyQ. Other property types are
 * forwarded at once. A non-null pot, or a failed purchase answer with error code 1, opens the
 * "moneyBuy" window with the lacking pot and the price.
 */
using Framework;
using Bill.Game;

namespace GuiView
{
	public class BuyScript
	{
		private IWndTransform		tMenuBuyProp;
		private CmdPropertyBuyQ		cmd;
		private IWndTransform		tMenuBuyMoney;
		
		public BuyScript()
		{
			FW.addCmdListener<CmdPropertyBuyQ>(onCmdPropertyBuyQ);
			FW.addCmdListener<CmdBuy4GameCurrencyA>(onCmdBuy4GameCurrencyA);
		}
		
		private void onCmdPropertyBuyQ(CmdPropertyBuyQ _cmd)
		{
			GameProperty prop = _cmd.getProperty();
			PotOfCurrency pot = Bank.get().getMinPotLacking(prop.getPrice());
			
			if(pot == null)
			{
				if(prop.getType() == GamePropertyType.CUES){
					tMenuBuyProp = Window.stage.FindWnd("BuyCueMenu");
				}
				else if(prop.getType() == GamePropertyType.BALLS){
					tMenuBuyProp = Window.stage.FindWnd("BuyBallMenu");
				}
				else if(prop.getType() == GamePropertyType.TABLES){
					tMenuBuyProp = Window.stage.FindWnd("BuyTableMenu");
				}
				else {
					FW.dispatchCmd(CmdBuy4GameCurrencyQ.init(_cmd.getProperty(), _cmd.getProperty().getName(), _cmd.getProperty().getPrice()));
					return;
				}
				
				// The listener is added each time a menu is shown and removed in onAcceptBuyProp
				// after any button press, so it never stacks.
				tMenuBuyProp.addEventListener<EventButPressed>(onAcceptBuyProp);
				tMenuBuyProp.hasParent = true;
				
				UnlockedMenu menu = tMenuBuyProp.window as UnlockedMenu;
				menu.setWndParams(prop.getName(), prop.getTexShop(), UnlockedMenuType.BUY, prop.getPrice(), prop.getID());
				
				cmd = _cmd;
			}
			else
			{
				tMenuBuyMoney = Window.stage.FindWnd("moneyBuy");
				tMenuBuyMoney.hasParent = true;
				(tMenuBuyMoney.window as WndMoneyBuy).setParams(pot, prop.getPrice().getValue());
			}
		}
		
		private void onAcceptBuyProp(EventButPressed _e)
		{
			// Only button 1 forwards the purchase. Any other button just drops the pending
			// request.
			if(_e.butId == 1 && cmd != null) {
				FW.dispatchCmd(CmdBuy4GameCurrencyQ.init(cmd.getProperty(), cmd.getProperty().getName(), cmd.getProperty().getPrice()));
			}
			
			tMenuBuyProp.removeEventListener<EventButPressed>(onAcceptBuyProp);
			cmd = null;
		}
		
		private void onCmdBuy4GameCurrencyA(CmdBuy4GameCurrencyA _cmd)
		{
			// Only failed answers whose item object is a GameProperty are handled here.
			// EnterScript handles failed bids.
			if(_cmd.getResult()) return;
			if(!(_cmd.getItemId() is GameProperty)) return;
			
			if(_cmd.getErrorCode() == 1)
			{
				PotOfCurrency pot = _cmd.getErrPotLacking();
				
				tMenuBuyMoney = Window.stage.FindWnd("moneyBuy");
				tMenuBuyMoney.hasParent = true;
				(tMenuBuyMoney.window as WndMoneyBuy).setParams(pot, (_cmd.getItemId() as GameProperty).getPrice().getValue());
			}
		}
	}
}
