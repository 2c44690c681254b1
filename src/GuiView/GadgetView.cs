/*
 * Shows the row of gadget buttons during a game. The constructor places the container and
 * registers the four buttons. Each game-mode start rebuilds the row from owned counts, skipping
 * unavailable gadgets, and arms a one-shot cue-rotation listener that shows tips. Pressing a
 * button removes it from the row and marks it used. A gadget purchase updates that gadget's count
 * and may bring back a button that was not used in this game.
 */
using Bill.Ui;
using Bill.Game;
using Framework;
using System.Collections;
using UnityEngine;
using Interface;
using System.Collections.Generic;
using Shared;

namespace GuiView {

	public class GadgetView : Window {
		
		private Hashtable gadgets = new Hashtable();
		private CellsDisposition cell;
		private ArrangedContainer arr;
		private InsertItemAnim insert;
		private Dictionary<int, bool> usedGadget = new Dictionary<int, bool>();
		private GadgetRest gadgetRest = new GadgetRest();
		private GadgetTipCheck tipCheck = new GadgetTipCheck();
		
		public GadgetView(uint _z):base(0, _z) {
			float sw = Screen.width;
			float sh = Screen.height;
			// Height ratio against a 768-pixel reference; the cell step becomes 100 pixels times
			// this, as a fraction of screen width.
			float ratio0 = sh / 768.0f;
			float ratio1 = sw / 1024.0f;

			cell = new CellsDisposition(0, 1, 100.0f / sw * ratio0, 0);
			arr = new ArrangedContainer();
			insert = new InsertItemAnim(cell, arr);

			IGuiTransform cont = WndGame.get().FindGui("GadgetsContainer");
			// Horizontal centre of the screen, offset by 4 scaled pixels in y, then converted to
			// game space and shifted 250 units left.
			MyVector2 pos = new MyVector2(0.5f * Screen.width, ratio0 * 4, CoordSpace.CS_SCREEN);
			pos.convert(CoordSpace.CS_GAME);
			pos += MyVector2.set(-250, 0);
			cont.localPosition = pos;

			addGadget(cont, GADGET_ID.GUIDELINE);
			addGadget(cont, GADGET_ID.SPIN);
			addGadget(cont, GADGET_ID.SUPER);
			addGadget(cont, GADGET_ID.PREDICTOR);

			FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);

			FW.addCmdListener<CmdPropertyBuyed>(onCmdPropertyBuyed);
		}
		
		public override IWindow createChild(string _childId, int _i) {
			switch (_childId) {
			case "GadgetBut":
				return new GadgetBut((GADGET_ID)_i);
			}
			return null;
		}
		
		private void addGadget(IGuiTransform _cont, GADGET_ID _id) {
			IWndTransform t = trnsfrm.FindWnd("GadgetBut", (int)_id);
			t.hasParent = true;
			t.addEventListener<EventButPressed>(onEventButPressed);
			gadgets[_id] = t.window;
		}
		
		private void onCmdGameModeStartReq(CmdGameModeStartReq _cmd) {
			// Re-added on every game start and removed by onCueRotate1 itself, so the tip check
			// runs once per game, on the first cue rotation.
			FW.addCmdListener<CmdCueAngleSetReq>(onCueRotate1);
			usedGadget.Clear();
			arr.clear();
			showGadget(GADGET_ID.GUIDELINE, GameProps.getGadgetsCountOwned(GADGET_ID.GUIDELINE));
			showGadget(GADGET_ID.SPIN, GameProps.getGadgetsCountOwned(GADGET_ID.SPIN));
			showGadget(GADGET_ID.SUPER, GameProps.getGadgetsCountOwned(GADGET_ID.SUPER));
			showGadget(GADGET_ID.PREDICTOR, GameProps.getGadgetsCountOwned(GADGET_ID.PREDICTOR));
		}

		private void showGadget(GADGET_ID _id, int _count) {
			if (!gadgetRest.isGadgetAvailable(_id)) {
				(gadgets[_id] as GadgetBut).trnsfrm.hasParent = false;
				return;
			}
			GadgetBut g = (gadgets[_id] as GadgetBut);
			g.show(_count);
			arr.addItem(g.trnsfrm);
			insert.addItem(g.trnsfrm);
		}

		void onCueRotate1(CmdCueAngleSetReq _cmd) {
			FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate1);
			// Tips are tried in row order and the chain stops at the first gadget whose tip is
			// still due, so only that one tip is shown.
			if (showGadgetTip(GADGET_ID.GUIDELINE) == true) return;
			if (showGadgetTip(GADGET_ID.SPIN) == true) return;
			if (showGadgetTip(GADGET_ID.SUPER) == true) return;
			if (showGadgetTip(GADGET_ID.PREDICTOR) == true) return;
		}

		private bool showGadgetTip(GADGET_ID _id) {
			if (!gadgetRest.isGadgetAvailable(_id)) {
				return false;
			}
			GadgetBut g = (gadgets[_id] as GadgetBut);
			bool need = tipCheck.isNeedTip((int)_id);
			g.showTip(need);
			return need;
		}
		
		// //////////////////////////////////////////////////////
		// listeners
		// //////////////////////////////////////////////////////
		private void onEventButPressed(EventButPressed _e) {
			// Marks the gadget used for this game; onCmdPropertyBuyed checks this so a pressed
			// button is not brought back.
			usedGadget.Add(_e.butId, true);
			int index = arr.removeItem(_e.but);
			insert.updatePositions(index, 0);
		}
		
		private void onCmdPropertyBuyed(CmdPropertyBuyed _cmd) {
			GameProperty p = _cmd.getProperty();
			if (p is GamePropertyGadget) {
				GADGET_ID gadgetId = ((GamePropertyGadget)p).getGadgetID();
				setGadgetCount(gadgetId, GameProps.getGadgetsCountOwned(gadgetId));
				// Re-adds the button only when it was not pressed this game, isGadgetLocked holds
				// and the purchase brought the owned count to exactly 1.
				if (!usedGadget.ContainsKey((int)gadgetId) && gadgetRest.isGadgetLocked(gadgetId)
					&& GameProps.getGadgetsCountOwned(gadgetId) == 1) {
					showGadget(gadgetId, 1);
				}
			}
		}
		
		private void setGadgetCount(GADGET_ID _id, int _count) {
			if (!gadgets.ContainsKey(_id)) {
				return;
			}
			GadgetBut g = (gadgets[_id] as GadgetBut);
			g.setCount(_count);
		}

	}

}
