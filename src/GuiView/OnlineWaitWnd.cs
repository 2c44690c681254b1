/*
 * A tappable waiting icon near the top-left corner that slides down into view with a bounce and
 * slides back up when hidden. Its texture is disabled after the hide tween finishes. A tap
 * dispatches EventButPressed 1 from the window.
 */
using Framework;
using Framework.Tweener;
using UnityEngine;
using Shared;


namespace GuiView
{
	public class OnlineWaitWnd : Window
	{
		IGuiTransform tf;
		
		private float ratio;
		
		public OnlineWaitWnd(uint _z):base(BehaviourScript.get().prefabMenuWaitOnline, 0, _z)
		{
			ratio = WndSizes.getGameTopBarRatio();
			tf = trnsfrm.FindGui("img");
			UsefulFunc.scaleRect(tf.guiTexture, ratio);
			tf.localPosition = MyVector2.set(32.0f*ratio/WndSizes.sw, 1.0f-70.0f*ratio/WndSizes.sh);
			
			addTouchZoneGuiTexture(tf.guiTexture, null, false, false).addTouchListener<CmdTouchWndBegins>(onBtn);

		}

		private void onBtn(CmdTouchWndBegins _cmd)
		{
			trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed(1));
		}
	
		public void show(bool _b)
		{
			if(_b)
			{
				tf.guiTexture.enabled = true;
				Tweener.addTween(new TweenParams(0.0f, 1.0f, 0.4f, Transition.Type.EASE_OUT_BOUNCE, onUpdate, null, null, null));
			}
			else
			{
				Tweener.addTween(new TweenParams(1.0f, 0.0f, 0.4f, Transition.Type.EASE_OUT_SINE, onUpdate, null, onCompleteHide, null));
			}
		}
		
		private void onUpdate(float _val, object _params = null)
		{
			// The value maps to a vertical drop from the top edge. At value 0 the y is 1.0, and at
			// value 1 with ratio 1 and sh = 768 the y is 1 − 70/768 ≈ 0.909.
			tf.localPosition = MyVector2.set(32.0f*ratio/WndSizes.sw, 1.0f-(0.0f+70.0f*_val)*ratio/WndSizes.sh);
		}

		private void onCompleteHide(object _params = null)
		{
			tf.guiTexture.enabled = false;
		}

	}
}
