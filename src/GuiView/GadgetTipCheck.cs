/*
 * Keeps a persistent per-gadget activation counter and answers whether that gadget's tip is still
 * due; activation requests bump the counter, and isNeedTip reads it under the same key.
 */
using Bill.Ui;
using Bill.Game;
using Framework;
using UnityEngine;
using Shared;
using Framework.Tweener;

namespace GuiView {
	public class GadgetTipCheck {
		
		private int nMax = 2;
		
		public GadgetTipCheck() {
			FW.addCmdListener<CmdNGadgetActivateRequest>(onCmdNGadgetActivateRequest);
		}

		private void onCmdNGadgetActivateRequest(CmdNGadgetActivateRequest _e) {
			const string PREF_PREFIX = "Gadget"; 
			int gadgetID = (byte)_e.getGadgetID();
			string prefName = PREF_PREFIX + gadgetID.ToString() + "_used" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			int count = Store.get().getInt(prefName, 0);
			// Counting stops past nMax: with nMax 2 the stored value goes 0, 1, 2, 3 and stays at
			// 3, where isNeedTip turns false.
			if (count <= nMax) {
				Store.get().setInt(prefName, count+1);
			}
		}

		public bool isNeedTip(int _gadgetId) {
			const string PREF_PREFIX = "Gadget"; 
			string prefName = PREF_PREFIX + _gadgetId.ToString() + "_used" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			int count  = Store.get().getInt(prefName, 0);
			if (count > nMax) {
				return false;
			}
			return true;
		}
		
	}
}
