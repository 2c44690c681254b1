/*
 * Plays a one-shot burst over a star: a 0.5 s linear tween from 0 to 1, started after the given
 * delay, grows it from base size to 2.5 times while alpha fades from 1 to 0, then destroys it.
 */
using UnityEngine;
using Framework;
using Framework.Tweener;

namespace GuiView
{
	public class RankStarAnim
	{
		private float ratio;

		public RankStarAnim(IGuiTransform starAnim, float _delay, float _ratio)
		{
			ratio = _ratio;
			Tweener.addTween(new TweenParams(0, 1, 0.5f, Transition.Type.LINEAR, onUpdate, starAnim, onComplete, starAnim).setDelay(_delay));
		}

		private void onUpdate( float _val, object _params)
		{
			IGuiTransform i = _params as IGuiTransform;
			float w = 44;
			float h = 43;
			float scale = _val * 1.5f + 1;
			i.guiTexture.sizes = MyVector2.set(w * ratio * scale, h * ratio * scale, CoordSpace.CS_SCREEN);
			i.guiTexture.color = new Color(1, 1, 1, 1 - _val);
		}

		private void onComplete(object _params)
		{
			var i = _params as IGuiTransform;
			i.destroy();
		}
	}
}
