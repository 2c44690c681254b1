/*
 * Keeps at most one mode tip, built from the shop-tip prefab, placed next to the lobby location
 * that the mode id picks and parented to the lobby's modeTipCont.
 */
using Framework;
using Bill.Ui;
using Bill.Game;
using UnityEngine;

namespace GuiView
{
	public class ModeTipGui : GuiTransform
	{
        private static ModeTipGui inst;

		public ModeTipGui (IGuiTransform _parent, string _name, int _mode) : base (TutorialScript.get().prefabShopTip, null, _name)
		{
			Vector3 v = LocationScreen.getPosById (_mode);
			float wx = v.x + 20 * WndSizes.getGameRatio() / WndSizes.sw;
            float hy = v.y + 230 * WndSizes.getGameRatio() / WndSizes.sw; ;

			SimpleTip.placeTutorial(this, wx, hy, WndSizes.getGameRatio(), LobbyTutorialDesc.GetText("ModeTip"), TipType.TIP_DOWN, TipType.TIP_LEFT, false);

			GuiTransformService.setParent(this, _parent);
		}


        public static void show(int _mode) {
            // A second show while a tip exists keeps the first one, so a new _mode has no effect
            // until hide runs.
            inst = inst ?? new ModeTipGui(LobbyScreen.get().trnsfrm.FindGui("modeTipCont"), "ModeTip", _mode);
        }

        public static void hide() {
            if (inst != null) inst.destroy();
            inst = null;
        }
	}
}
