/*
 * Keeps at most one play tip, built from the shop-tip prefab, parented to ButPlay inside the
 * lobby's RModePanel, pointing down with the text shifted left of its anchor.
 */
using Framework;
using Bill.Ui;
using Bill.Game;
using UnityEngine;

namespace GuiView
{
	public class StartTipGui : GuiTransform
	{
        private static StartTipGui inst;

		private StartTipGui(IGuiTransform _parent, string _name) : base (TutorialScript.get().prefabShopTip, null, _name)
		{
			// x is 0 scaled pixels, so the anchor starts at viewport x 0 before the TIP_RIGHT
			// shift.
			float wx = 0 * WndSizes.getGameRatio() / WndSizes.sw;
			float hy = 80 * WndSizes.getGameRatio() / WndSizes.sh;
			
			SimpleTip.placeTutorial(this, wx, hy, WndSizes.getGameRatio(), LobbyTutorialDesc.GetText("PlayTip"), TipType.TIP_DOWN, TipType.TIP_RIGHT, false);

			GuiTransformService.setParent(this, _parent);
		}


        public static void show() {
            inst = inst ?? new StartTipGui(LobbyScreen.get().trnsfrm.FindWnd("RModePanel").FindWnd("ButPlay"), "StartTip");
        }

        public static void hide() {
            if (inst != null) inst.destroy();
            inst = null;
        }
	}
}
