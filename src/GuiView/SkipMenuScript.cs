/*
 * Shows and hides the in-game SkipMenu window and reacts to the result of buying a game-mode skip.
 * Quest-bar button 1 shows the menu. Mode end or a switch to the lobby state hides it. A currency
 * purchase result that concerns CmdBuyGameModeSkipQ either dispatches CmdSkip on success or, on
 * error code 1, opens the moneyBuy window with the missing currency and the skip price.
 */
using Framework;
using GuiView;
using UnityEngine;

namespace GuiView
{
//////////////////////////////////////////////////////////////
public class SkipMenuScript
{
	private  Framework.IWndTransform skipMenu;
	
	public SkipMenuScript ()
	{
		skipMenu = Bill.Ui.WndGame.get().FindWnd("SkipMenu",-1);
		// если TopBarGame кнопка была нажата
		Framework.IWndTransform tr = WndTopBarGame.get().FindWnd ("QuestBar", -1);
		// The quest bar raises EventButPressed, and only butId 1 is acted on.
		tr.addEventListener<EventButPressed>(onTopBarButPressed);
		Framework.FW.addCmdListener <Bill.Game.CmdGameModeEndNot>(
			(Bill.Game.CmdGameModeEndNot _c) => {skipMenu.hasParent = false;});
		
		Framework.FW.addCmdListener<Framework.CmdQGameStateSet>(
			(Framework.CmdQGameStateSet _c) => {
				if (_c.getState () == GameState.LOBBY_SCR){ skipMenu.hasParent = false;}});
		
		Framework.FW.addCmdListener<Bill.Game.CmdGameModeStartReq>(onCmdGameModeStartReq);
		
		// ожидаю кнопку для покупки пропуска шага
		Framework.FW.addCmdListener <Bill.Game.CmdBuy4GameCurrencyA>(onCmdBuy4GameCurrencyA);
	}
	
	private void onTopBarButPressed (EventButPressed _e)
	{
		if (_e.butId != 1) {
			return;
		}
		skipMenu.hasParent = true;
	}
	
	private void onCmdGameModeStartReq (Bill.Game.CmdGameModeStartReq _cmd)
	{
	}
	
	private static void onCmdBuy4GameCurrencyA (Bill.Game.CmdBuy4GameCurrencyA _cmd)
	{
		// Purchase results for any other item are ignored.
		if (!(_cmd.getItemId() is Bill.Game.CmdBuyGameModeSkipQ)) return;
		
		if (_cmd.getResult ()) {
			// показать анимацию преобретение
			Framework.FW.dispatchCmd(GuiView.CmdSkip.init());
		} else {
            // Error code 1 comes with getErrPotLacking, which is passed to WndMoneyBuy together
            // with the skip price.
            if (_cmd.getErrorCode() == 1)
            {
                Bill.Game.PotOfCurrency potOfCurrency = _cmd.getErrPotLacking();
                Framework.IWndTransform tr = Framework.Window.stage.FindWnd("moneyBuy", -1);
                tr.hasParent = true;
                (tr.window as GuiView.WndMoneyBuy).setParams(potOfCurrency, Bill.Game.CmdBuyGameModeSkipQ.PRICE.getValue());
            }
		}
		return;
	}
}

public class CmdSkip : Framework.CmdSingleton <CmdSkip>
{
	/// <summary>
	/// Reuses the instance returned by get() when there is one, and creates a new CmdSkip only when
	/// it is null.
	/// </summary>
	public static new CmdSkip init ()
	{
		CmdSkip self = CmdSkip.get() ?? new CmdSkip();
		return self;
	}
}
}
