/*
 * Keeps at most one shop tip, built from the shop-tip prefab, with its anchor 80 and 170
 * game-scaled pixels into viewport space, and parents it to the lobby's ShopBut window.
 */
using Framework;
using Bill.Ui;
using Bill.Game;
using UnityEngine;

namespace GuiView
{
	public class ShopTipGui : GuiTransform
	{
        private static ShopTipGui inst;

		private ShopTipGui(IGuiTransform _parent, string _name) : base (TutorialScript.get().prefabShopTip, null, _name)
		{
			float wx = 80 * WndSizes.getGameRatio() / WndSizes.sw;
			float hy = 170 * WndSizes.getGameRatio() / WndSizes.sh;

			SimpleTip.placeTutorial(this, wx, hy, WndSizes.getGameRatio(), LobbyTutorialDesc.GetText("ShopTip"), TipType.TIP_DOWN, TipType.TIP_LEFT, false);

			GuiTransformService.setParent(this, _parent);
		}


        public static void show() {
            // The constructor is private, so show is the only way to create a tip and no more than
            // one exists through this class.
            inst = inst ?? new ShopTipGui(LobbyScreen.get().trnsfrm.FindWnd("ShopBut"), "ShopTip");
        }

        public static void hide() {
            if (inst != null) inst.destroy();
            inst = null;
        }
	}
}
