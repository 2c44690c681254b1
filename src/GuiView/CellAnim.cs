/*
 * Plays a one-shot 1.2 s ease-in-sine tween from 0 to 1, started by the constructor, that fades a
 * cell's grey texture and slides it down.
 */
using System;
using UnityEngine;
using Framework;
using Framework.Tweener;

namespace GuiView
{
	internal class CellAnim
	{
		private Transform cell;
		private Vector3 pos;
		private float posY0;
		private Color color = new Color(0.5f, 0.5f, 0.5f);

		public CellAnim (Transform _cell)
		{
			cell = _cell;
			pos = _cell.localPosition;
			posY0 = pos.y;
			Tweener.addTween (new TweenParams (0, 1, 1.2f
			                                  , Transition.Type.EASE_IN_SINE
			                                  , new TweenParams.Callback (onUpdate)
			                                  , null
			                                  , new TweenParams.CallbackComplete (onComplete)));
		}

		private void onUpdate (float _val, object _notused = null)
		{
			// Alpha is 0.7 − 2·value, capped at 0.5: it holds 0.5 up to value 0.1 and reaches 0 at
			// 0.35, while y ends lower by 60 / Screen.height.
			color.a = 0.5f - _val / 0.5f + 0.2f;
			if (color.a > 0.5f)
				color.a = 0.5f;
			cell.guiTexture.color = color;
			pos.y = posY0 - _val * 60 / Screen.height;
			cell.localPosition = pos;
		}

		private void onComplete (object _notused = null)
		{
			cell = null;
		}
	}
}
