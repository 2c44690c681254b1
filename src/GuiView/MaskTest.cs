/*
 * Tweens a value from 0 to 100, and on each step rewrites a copy of a bank texture with its red
 * and green scaled by sine and cosine waves over pixel position, then shows it on the object named
 * TestMaskedTex.
 */
using System;
using Framework.Tweener;
using UnityEngine;

namespace GuiView
{
	public class MaskTest
	{
		private Texture2D _tf;
		private Texture2D _tfSource;

		public MaskTest()
		{
			_tfSource = Resources.Load("materials/bank/cash1") as Texture2D;
			_tf = new Texture2D(_tfSource.width, _tfSource.height);
			Framework.Tweener.Tweener.addTween(new TweenParams(0f, 100f, 500f, Transition.Type.LINEAR, onUpdate));
		}

		void onUpdate(float _val, object _params = null)
		{
			Color col = new Color(1, 0, 0, 0.5f);
			for (int i = 0; i < _tf.width; i++)
			{
				for (int j = 0; j < _tf.height; j++)
				{
					col = _tfSource.GetPixel(i, j);
					// This is integer division, so (i + j) / 10 is 2 when i + j is 25 and the
					// phase changes in ten-pixel bands.
					col.r *= 0.5f + (Mathf.Sin(_val * 10 + (i + j) / 10) * 0.5f);
					col.g *= 0.5f + (Mathf.Cos(_val * 10 + (i - j) / 20) * 0.5f);
					_tf.SetPixel(i, j, col);
				}
			}
			_tf.Apply();

			GameObject.Find("TestMaskedTex").guiTexture.texture = _tf;
		}
	}

}
