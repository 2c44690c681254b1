/*
 * Keeps at most one rank tip, built from the bank-tip prefab, placed just under the top bar left
 * of screen centre and parented to rankTipCont inside the top bar's RankWnd.
 */
using Framework;
using Bill.Ui;
using Bill.Game;
using UnityEngine;

namespace GuiView
{
	public class RankTipGui : GuiTransform
	{
        private static RankTipGui inst;

		private RankTipGui (IGuiTransform _parent, string _name) : base (TutorialScript.get().prefabBankTip, null, _name)
		{
			float ratio = WndSizes.getGameTopBarRatio();

			float top = 100 * ratio;
			// x starts at the centre, moves left 340 pixels scaled by the top-bar ratio, then
			// moves right 30 pixels scaled by the game ratio.
			float wx = 0.5f - 340 * ratio / WndSizes.sw + 30 * WndSizes.getGameRatio() / WndSizes.sw;
			float hy = 1 - top / WndSizes.sh - 10 * WndSizes.getGameRatio() / WndSizes.sh;

			SimpleTip.placeTutorial(this, wx, hy, WndSizes.getGameRatio(), LobbyTutorialDesc.GetText("RankTip"), TipType.TIP_TOP, TipType.TIP_LEFT, false);

			GuiTransformService.setParent(this, _parent);
		}


        public static void show() {
            inst = inst ?? new RankTipGui(TopBarView.get().FindWnd("RankWnd").FindGui("rankTipCont"), "RankTip");
        }

        public static void hide() {
            if (inst != null) inst.destroy();
            inst = null;
        }
	}
}
