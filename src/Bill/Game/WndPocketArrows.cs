/*
 * Sizes every child GUI of this window to 33×26 game units and places the first six, in
 * enumeration order, at fixed game coordinates; any further children keep only the new size. On
 * each turn begin, the window is attached only when the turn is on the viewer and getIsSelectLooza
 * is true, and it is always detached when a turn ends.
 */
using Framework;

namespace Bill.Game {
	public class WndPocketArrows: Window {
		public WndPocketArrows(uint _z) :
		base(0, _z) {
			var i = -1;
			var arrowSize = new MyVector2(33f, 26f, CoordSpace.CS_GAME);
			foreach(var gui_ in ((IGuiTransform)trnsfrm).enumeratorGui(true)){
				var gui = gui_;
				gui.guiTexture.sizes = arrowSize;
				// i starts at -1 so that the pre-increment gives 0 for the first child, 1 for the
				// second, and so on.
				switch((i += 1)){
				case 0 :
					gui.localPosition = MyVector2.set(93.5f, 116.5f, CoordSpace.CS_GAME);
					break;
				case 1 :
					gui.localPosition = MyVector2.set(381f, 105f, CoordSpace.CS_GAME);
					break;
				case 2 :
					gui.localPosition = MyVector2.set(671f, 111.5f, CoordSpace.CS_GAME);
					break;
				case 3 :
					gui.localPosition = MyVector2.set(672f, 386, CoordSpace.CS_GAME);
					break;
				case 4 :
					gui.localPosition = MyVector2.set(381f, 395.7f, CoordSpace.CS_GAME);
					break;
				case 5 :
					gui.localPosition = MyVector2.set(95f, 384f, CoordSpace.CS_GAME);
					break;
				}
			}
			FW.addCmdListener<CmdNTurnBegins>(onCmdNTurnBegins);
			FW.addCmdListener<CmdNTurnEnds>(onCmdNTurnEnds);
		}

		private void onCmdNTurnBegins(CmdNTurnBegins _cmd) {
			// Both conditions must hold to attach; any other turn begin detaches the window, even
			// if a previous turn left it attached.
			if (_cmd.getIsTurnOnViewer() && _cmd.getIsSelectLooza()) {
				trnsfrm.hasParent = true;
			} else {
				trnsfrm.hasParent = false;
			}
		}

		private void onCmdNTurnEnds(CmdNTurnEnds _cmd) {
			trnsfrm.hasParent = false;
		}
	}
}
