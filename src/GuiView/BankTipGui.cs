/*
 * Keeps at most one bank tip, built from the tutorial's bank-tip prefab, anchored in viewport
 * space near the right edge just below the top bar and parented to the top bar's CashWnd.
 */
using Framework;
using Bill.Ui;
using Bill.Game;
using UnityEngine;

namespace GuiView
{
	public class BankTipGui : GuiTransform
	{
        private static BankTipGui inst;

	    public BankTipGui (IGuiTransform _parent, string _name) : base (TutorialScript.get().prefabBankTip, null, _name)
		{
			float top = WndSizes.getGameTopBarHeight();

			// Viewport x is 1 minus 80*ratio/sw, so the anchor sits 80 game-scaled pixels in from
			// the right edge.
			float wx = 1 - 80 * WndSizes.getGameRatio() / WndSizes.sw;
			float hy = 1 - top / WndSizes.sh - 10 * WndSizes.getGameRatio() / WndSizes.sh;;

			SimpleTip.placeTutorial(this, wx, hy, WndSizes.getGameRatio(), LobbyTutorialDesc.GetText("BankTip"), TipType.TIP_TOP, TipType.TIP_RIGHT, false);

			GuiTransformService.setParent(this, _parent);
		}


        public static void show() {
            inst = inst ?? new BankTipGui(TopBarView.get().FindWnd("CashWnd"), "BankTip");
        }

        public static void hide() {
            if (inst != null) inst.destroy();
            inst = null;
        }
	}
}
