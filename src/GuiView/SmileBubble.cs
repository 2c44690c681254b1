/*
 * Pops a smile bubble over one player's side. The constructor sizes the backing and picks anchor
 * positions for the pre-game or in-game layout. show places the bubble and scales it in, and after
 * a two-second hold the smile fades out and the bubble detaches itself. isAnim blocks any new show
 * until the fade finishes.
 */
using Framework;
using Framework.Tweener;
using UnityEngine;
using Shared;

namespace GuiView {

	public class SmileBubble : Window {
		
		private bool isVwr;
		private IGuiTransform smileTr;
		private bool isAnim = false;
		private float ratio;
		private float pos1X, pos2X, posY;
		private float pos1Xb, pos2Xb;

		// _gameStarted показывает, что партия уже началась
		public SmileBubble(uint _z, bool _isVwr, bool _gameStarted):base((UnityEngine.Object)BehaviourScript.get().prefabSmileBubble, 0, _z) {
			isVwr = _isVwr;
			ratio = WndSizes.getGameRatio();
			
			Rect r = new Rect(-50.0f * ratio, -50.0f * ratio, 100.0f * ratio, 100.0f * ratio);
			// The tip arrow offset is 0 for the viewer's bubble and 20 scaled pixels for the
			// opponent's.
			Slice9Tip.placeItemBack(trnsfrm.FindGui("info_back"), ref r, ratio, "tut", TipType.TIP_TOP, isVwr ? 0 * ratio : 20 * ratio);

			smileTr = trnsfrm.FindGui("smile");
			UsefulFunc.scaleRect(smileTr.guiTexture, ratio * 1.3f);
			
			float w = WndSizes.sw;

			if (!_gameStarted) {
				// Before the game, each bubble sits midway between its screen edge and the menu,
				// moved 40 scaled pixels toward the menu.
				pos1X = ((w / 2.0f - WndSizes.getWinMenuWidth() / 2.0f) / 2.0f + 40 * WndSizes.getWinUserRatio()) / w;
				pos2X = ((3 * w / 2.0f + WndSizes.getWinMenuWidth() / 2.0f) / 2.0f - 40 * WndSizes.getWinUserRatio()) / w;
				pos1Xb = pos1X;
				pos2Xb = pos2X;
				posY = 0.57f - 90 * WndSizes.getWinUserRatio() / WndSizes.sh;
			} else {
				pos1X = (0.5f - 122.0f * ratio / WndSizes.sw);
				pos2X = (0.5f + 122.0f * ratio / WndSizes.sw);
				// The in-game _1p1 positions both sit right of centre, 138 and 362 scaled pixels
				// out.
				pos1Xb = (0.5f + 250.0f * ratio / WndSizes.sw - 112.0f * ratio / WndSizes.sw);
				pos2Xb = (0.5f + 250.0f * ratio / WndSizes.sw + 112.0f * ratio / WndSizes.sw);
				posY = 1.0f - (WndSizes.getGameTopBarHeight() + 18 * ratio) / WndSizes.sh;
			}
		}
		
		public void show(int _smile, bool _1p1) {
			if (isAnim) return;
			isAnim = true;
			trnsfrm.localPosition = MyVector2.set(isVwr ? (_1p1 ? pos1Xb  : pos1X) : (_1p1 ? pos2Xb : pos2X), posY);
			smileTr.guiTexture.texture = BehaviourScript.get().smilesText[_smile];
			trnsfrm.FindGui("smile").guiTexture.color = new Color(1, 1, 1, 1);
			// Scale tweens from 0 to 1 in 0.3 s with overshoot; onComplete then queues the fade.
			Tweener.addTween(new TweenParams(0.0f, 1.0f, 0.3f, Transition.Type.EASE_OUT_BACK,
			                                 new TweenParams.Callback(onUpdate), null, new TweenParams.CallbackComplete(onComplete)));
		}
		
		private void onUpdate(float _val, object _p = null) {
			trnsfrm.localScale = MyVector2.set(_val, _val);
		}
		
		private void onComplete(object _p = null) {
			Tweener.addTween(new TweenParams(0.0f, 1.0f, 0.2f, Transition.Type.EASE_IN_SINE,
			                                 new TweenParams.Callback(onUpdate2), null, new TweenParams.CallbackComplete(onComplete2))
			                 .setDelay(2));
		}

		private void onUpdate2(float _val, object _p = null) {
			trnsfrm.FindGui("smile").guiTexture.color = new Color(1, 1, 1, 1 - _val);
		}

		private void onComplete2(object _p = null) {
			// Detaching hides the bubble; the next show needs the caller to set hasParent again,
			// as SmileScript does.
			trnsfrm.hasParent = false;
			isAnim = false;
		}

	}
}
