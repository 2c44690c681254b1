/*
 * Slide-out panel of ten smiles that starts hidden left of the screen. When the panel is closed, a
 * touch on its backing slides it in. When it is open, that touch picks the smile under it,
 * broadcasts it and raises EventButPressed for SmileScript, then closes the panel. The catch-all
 * touch zone also closes an open panel, and closing jumps it straight back to hidden.
 */
using Framework;
using Bill.Ui;
using UnityEngine;
using Shared;
using Framework.Tweener;
using com.renvoto.gameplus;
using Bill.Game;

namespace GuiView {

	public class SmileView : Window {

		private const int numSmiles = 10;

		private float ratio;
		private float deltaMove;
		private bool closed;
		private IGuiTransform but;

		public SmileView(uint _z):base((UnityEngine.Object)BehaviourScript.get().prefabSmileContainer, 0, _z) {
			ratio = WndSizes.getGameRatio();
			// Slide distance in screen pixels; onUpdate with 0 puts the panel fully hidden and with 1
			// fully shown.
			deltaMove = 860 * ratio;
			closed = true;

			// Starts at x = -deltaMove, the same spot onUpdate(0) gives, so the panel stays hidden
			// until it is first opened.
			trnsfrm.localPosition = MyVector2.set(- deltaMove, WndSizes.sh - WndSizes.getGameTopBarHeight() - 100 * ratio, CoordSpace.CS_SCREEN);
			positioning();

			addTouchZoneGuiTexture(trnsfrm.FindGui("info_back").FindGui("tut_c_c").guiTexture, null, false, false).addTouchListener<CmdTouchWndBegins>(onSmile);
			addTouchZoneEverywhere(true).addTouchListener<CmdTouchWndBegins>(onClose);
		}

		private void onSmile(CmdTouchWndBegins _cmd) {
			if (closed) {
				Tweener.addTween(new TweenParams(0.0f, 1.0f, 0.4f, Transition.Type.EASE_IN_SINE, new TweenParams.Callback(onUpdate)));
				closed = false;
				but.guiTexture.enabled = false;
			} else {
				// Example: touch x / ratio = 250 gives floor((250 - 37.5) / 85) = 2; each 85-pixel
				// band is centred on a smile placed at 85 * i + 80.
				int touched = (int)Mathf.Floor((_cmd.getTouch().getTouchScreen().x / ratio - 37.5f) / 85.0f);
				if (touched >= 0 && touched < numSmiles) {
					JSONObject msg = new JSONObject();
					msg.AddField("cmd", "smile");
					msg.AddField("smileId", touched.ToString());
					// Sent unreliable, so the opponent may never see a given smile.
					Game.MultyPlayer.get().BroadcastRealTimeMessage(msg, BROADCAST_TYPE.UNRELIABLE);
					trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed(touched, null));
				}
				close();
			}
		}

		private void onClose(CmdTouchWndBegins _cmd) {
			if (closed == false) close();
		}

		private void close() {
			// Stops any running slide-in first so it cannot move the panel after the jump to
			// hidden.
			Tweener.removeTween(new TweenParams.Callback(onUpdate));
			onUpdate(0);
			closed = true;
			but.guiTexture.enabled = true;
		}

		private void onUpdate(float _val, object _params = null) {
			trnsfrm.localPosition = MyVector2.set((_val - 1) * deltaMove, float.NaN, CoordSpace.CS_SCREEN);
		}

		private void positioning() {
			float w0 = 940;
			float h0 = 117;
			IGuiTransform backTr = trnsfrm.FindGui("info_back");
			Rect r = new Rect(-10 * ratio, -h0 * ratio / 2, w0 * ratio + 10 * ratio, h0 * ratio);
			Slice9Scale.placeItemBack(backTr, ref r, ratio, "tut");

			for(int i = 0; i < numSmiles; i++) {
				IGuiTransform smTr = trnsfrm.FindGui("s" + (i+1).ToString());
				smTr.guiTexture.texture = BehaviourScript.get().smilesText[i];
				UsefulFunc.scaleRect(smTr.guiTexture, ratio * 1.3f);
				smTr.localPosition = MyVector2.set((85 * i + 80) * ratio, 0, CoordSpace.CS_SCREEN);
			}

			but = trnsfrm.FindGui("but");
			UsefulFunc.scaleRect(but.guiTexture, ratio * 1.4f);
			but.localPosition = MyVector2.set(910 * ratio, 0, CoordSpace.CS_SCREEN);
		}

	}

}
