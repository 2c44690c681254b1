using UnityEngine;
using Framework;
using Framework.Tweener;

namespace GuiView
{

	public class PointsAnim
	{
		private IGuiText    tf;
		private float       x, y, sh;

		public PointsAnim(IWndTransform _pWnd, string _text, float _x, float _y)
		{
			x = _x;
			y = _y;

			// The screen height is captured once, so the rise distance is fixed at construction.
			sh = Screen.height;

			tf = GuiTransformService.instantiate(BehaviourScript.get().pointText, _pWnd, "pointAnim").guiText;

			tf.fontSize = (int)(35f * WndSizes.getGameRatio());
			tf.trnsfrm.localPosition = MyVector2.set(x, y);
			tf.text = _text;
			
			Tweener.addTween(new TweenParams(0, 1, 1.2f, Transition.Type.EASE_OUT_SINE,  onUpdate, null, onComplete,null));
			Tweener.addTween(new TweenParams(1, 0, 0.4f, Transition.Type.EASE_OUT_SINE, onUpdate2, null, null, null).setDelay(0.6f));
		}

		private void onUpdate(float _val, object _params = null ) 
		{
			// At _val = 1 on a 1000-pixel-high screen, y ends 20/1000 = 0.02 above its start.
			tf.trnsfrm.localPosition = MyVector2.set(x, y + _val * 20 / sh);
		}

		private void onComplete( object _params = null ) 
		{
			tf.trnsfrm.destroy();
		}

		private void onUpdate2(float _val, object _params = null ) 
		{
			tf.material.color = new Color(1,1,1,_val);
		}
	}
}
