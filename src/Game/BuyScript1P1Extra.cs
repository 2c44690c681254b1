/*
 * Links the 1P1 extra purchase to the loose screen. MenuGameLoose1P1 dispatches CmdBuy1P1ExtraQ
 * when its buy button is touched, and BuyScript1P1Extra handles the CmdBuy4GameCurrencyA answer.
 * On success it dispatches CmdGet1P1Extra; on error code 1 it opens the moneyBuy window with the
 * shortfall. The menu lays itself out from the screen height left between the game top bar and the
 * down bar.
 */
using UnityEngine;
using Shared;
using Framework;
using Bill.Game;
using GuiView;

namespace Game
{
	public class BuyScript1P1Extra
	{
		/// <summary>
		/// Registering the listener is the only work here; the instance keeps no state and the
		/// handler is static.
		/// </summary>
		public BuyScript1P1Extra()
		{
	        FW.addCmdListener<CmdBuy4GameCurrencyA>(onCmdBuy4GameCurrencyA);
	    }

		private static void  onCmdBuy4GameCurrencyA(CmdBuy4GameCurrencyA _cmd)
		{
        	// All game-currency purchases share this answer, so only those whose item id is a
        	// CmdBuy1P1ExtraQ are handled.
        	if (!(_cmd.getItemId() is CmdBuy1P1ExtraQ))
        	{
        		return;
        	}
	        if (_cmd.getResult())
	        {
                FW.dispatchCmd(CmdGet1P1Extra.init());
	        }
	        else
			if (_cmd.getErrorCode() == 1)
	        {
	        	// Only error code 1 gets a response: the moneyBuy window is attached and given the
	        	// lacking pot and the extra's price. Any other failure does nothing.
	        	PotOfCurrency lacking = _cmd.getErrPotLacking();
                IWndTransform tmp1 = Window.stage.FindWnd("moneyBuy");
                tmp1.hasParent = true;
	            ((WndMoneyBuy)(tmp1.window)).setParams(lacking, CmdBuy1P1ExtraQ.PRICE.getValue());
	        }
		}
	}

	public class CmdGet1P1Extra: CmdSingleton<CmdGet1P1Extra> 
	{
	    public CmdGet1P1Extra()
	    {
	    }
	    
	    public static CmdGet1P1Extra init()
	    {
	        // Reuses the instance returned by get() and only builds a new one when that returns
	        // null.
	        var _res = CmdGet1P1Extra.get() ?? new CmdGet1P1Extra();
	        return _res;
	    }
	}
}
namespace GuiView 
{
public class MenuGameLoose1P1 : Framework.Window, Framework.IRemovedFromStage
{
    private float topBarHeight;
    private float downBarHeight;

    /// <summary>
    /// The bar heights are cached before positioning() because its layout subtracts them from the
    /// screen height.
    /// </summary>
    public MenuGameLoose1P1(uint _z) : base(BehaviourScript.get().prefabMenuGameLoose1P1, 0, _z)
    {
        topBarHeight = WndSizes.getGameTopBarHeight();
        downBarHeight = WndSizes.getDownBarHeight();
        positioning();
        addTouchZoneGuiTexture(trnsfrm.FindGui("butBuy").guiTexture)
        .addTouchListener<CmdTouchWndBegins>(onBtnBuy);
    }

    /// <summary>
    /// Passing true hides both the buy button and its label, so the extra cannot be bought once the
    /// opponent has left; false shows them again.
    /// </summary>
    public void oppLeft(bool _b)
	{
		IGuiTransform tmp2 = trnsfrm.FindGui("butBuy");
		tmp2.guiTexture.enabled = !_b;
        tmp2 = trnsfrm.FindGui("tfBuy");
        tmp2.guiText.enabled = !_b;
	}

    public void setText(string str)
    {
        IGuiTransform tmpTf = trnsfrm.FindGui("tfBuyDesc");
        IGuiTransform tmpGui = trnsfrm.FindGui("gold_ico");
    	// Only the exact string oppLeft selects the left-game description and hides the gold icon.
    	// Any other value restores the normal description and icon.
    	if (str == "oppLeft")
    	{
    		tmpTf.guiText.text = GameLocalize.GetText("Loose1P1LeftDesc");
        	tmpGui.guiTexture.enabled = false;           
    	}
    	else
    	{
    		tmpTf.guiText.text = GameLocalize.GetText("Loose1P1Desc");
        	tmpGui.guiTexture.enabled = true;           
    	}
    }
    
    private void onBtnBuy(CmdTouchWndBegins _cmd)
    {
        FW.dispatchCmd(CmdBuy1P1ExtraQ.init());
    }

    private void positioning()
    {
        float w = Screen.width;
        float h = Screen.height;
        float mainZoneHeight = h - topBarHeight - downBarHeight;
        // Design sizes assume a 514-pixel main zone. For example, a 768-pixel screen with 60 and
        // 80 pixel bars leaves 628, so ratio is about 1.22. ratioX and ratioY turn a scaled design
        // offset into a viewport fraction.
        float ratio = mainZoneHeight / 514;
        float ratioX = ratio / w;
        float ratioY = ratio / h;

        //main
        IGuiTransform tGuiMenuBack = trnsfrm.FindGui("menu_back");
        float backYn = 300;
        Rect rec = new Rect(-291, -backYn, 582, backYn);
        UsefulFunc.scaleRect2(ref rec, ratio);

        Slice7Scale.placeItemBack(tGuiMenuBack, ref rec, "menu");

        float x0 = 0.5f;
        float y0 = 1 - (topBarHeight + 35 * ratio) / h;
        tGuiMenuBack.localPosition = MyVector2.set(x0, y0);

        //title desc tf
        IGuiTransform tmpTf = trnsfrm.FindGui("tfBuyDesc");
        tmpTf.guiText.fontSize = (int)(40 * ratio);
        tmpTf.localPosition = MyVector2.set(x0 - 235 * ratioX, y0 - 100 * ratioY);
        tmpTf.guiText.text = GameLocalize.GetText("Loose1P1Desc");

        // The description is sized, placed and filled before its screen rect is read, because the
        // gold icon is placed from that rect's right and bottom edges.
        float xs = tmpTf.guiText.GetScreenRect().xMax;
        float ys = tmpTf.guiText.GetScreenRect().yMin;

        //title tf
        tmpTf = trnsfrm.FindGui("titleTf");
        tmpTf.guiText.fontSize = (int)(60 * ratio);
        tmpTf.localPosition = MyVector2.set(x0, y0 - 30 * ratioY);
        tmpTf.guiText.material.color = new Color(0.6484375f, 0.9140625f, 0.99609375f);
        tmpTf.guiText.text = GameLocalize.GetText("LooseTitle");

        //but buy
        IGuiTransform tGuiButPlay = trnsfrm.FindGui("butBuy");
        UsefulFunc.scaleRect(tGuiButPlay.guiTexture, ratio);
        tGuiButPlay.localPosition = MyVector2.set(x0, y0 + (-backYn + 52) * ratioY);

        //but buy tf
        tmpTf = trnsfrm.FindGui("tfBuy");
        tmpTf.guiText.fontSize = (int)(40 * ratio);
        tmpTf.localPosition = MyVector2.set(x0, y0 + (-backYn + 44) * ratioY);
        tmpTf.guiText.text = LobbyLocalize.GetText("Buy");
        tmpTf.guiText.material.color = new Color(0,0,0);

        tmpTf = trnsfrm.FindGui("gold_ico");
        UsefulFunc.scaleRect(tmpTf.guiTexture, ratio * 1.5f);
        tmpTf.localPosition = MyVector2.set(xs / w - 48 * ratioX, ys / h + 30 * ratioY);
    }

    public void  onRemovedFromStage()
    {
        trnsfrm.hasParent = false;
    }
};

} // namespace GuiView
