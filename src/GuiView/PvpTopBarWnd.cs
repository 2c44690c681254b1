/*
 * Builds the PvP top bar from its prefab and attaches ball markers, progress bars and the user
 * container; only the container is kept, for updateFlagsPos.
 */
using UnityEngine;

namespace GuiView {

	public class PvpTopBarWnd : Framework.Window {

		private PvpUsersCont pvpUsersCont;
		
		public PvpTopBarWnd(uint _z):base((Object)BehaviourScript.get().prefabPvpTopBar, 0, _z) {
			new PvpSelectBall(trnsfrm, WndSizes.getGameTopBarRatio());
			new PvpProgressBar(trnsfrm, WndSizes.getGameTopBarRatio());
			pvpUsersCont = new PvpUsersCont(trnsfrm);
		}

		public void updateFlagsPos() {
			pvpUsersCont.updateFlagsPos();
		}
	}
}
