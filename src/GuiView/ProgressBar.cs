/*
 * Two bars that show progress by clipping a texture. ProgressBar works in immediate-mode GUI:
 * onGui, which must run inside Unity's OnGUI, opens a group at maskRect that clips the texture
 * drawn at scalaRect, so the set methods only resize or shift these rects. ProgressBar2 sizes a
 * GuiMask over a GUI texture instead.
 */
using UnityEngine;
using Shared;
using Framework;

namespace GuiView
{
	public class ProgressBar
	{
		private Texture scala;
		private float x0, y0;
		private Rect scalaRect;
		private Rect maskRect;
		private IGuiTransform pTr;
		private float ratio = 1;

		public ProgressBar (float _x, float _y, Texture _scala, float _ratio, IGuiTransform _pTr = null)
		{
			pTr = _pTr;
			scala = _scala;
			x0 = _x;
			y0 = _y;
			ratio = _ratio;
			scalaRect = new Rect (0, 0, scala.width * ratio, scala.height * ratio);
			maskRect = new Rect (_x, _y, scala.width * ratio, scala.height * ratio);
		}

		public void setProgress2 (float _prg)
		{
			maskRect.width = scala.width * ratio * _prg;
		}

		public void setProgressInv (float _prg)
		{
			maskRect.width = scala.width * ratio * _prg;
			// Keeps the bar anchored at its right end: with width 200 and progress 0.25, the mask
			// is 50 wide at x0 + 150, and the texture drawn at −150 inside it shows its last 50
			// pixels.
			maskRect.x = x0 + scala.width * ratio * (1 - _prg);
			scalaRect.x = scala.width * ratio * (_prg - 1);
		}

		public void setTexture (Texture2D _scala)
		{
			scala = _scala;
		}

		public void onGui ()
		{
			if (pTr != null) {
				maskRect.x = x0 + pTr.position.x * Screen.width;
				maskRect.y = y0 + pTr.position.y * Screen.height;
			}
			GUI.BeginGroup (maskRect);
			GUI.DrawTexture (scalaRect, scala);
			GUI.EndGroup ();
		}
	}

	public class ProgressBar2
	{
		private IGuiTexture tex;
		private GuiMask msk;
		private float h0;
		private float w0;

		public ProgressBar2 (IGuiTexture _tex)
		{
			tex = _tex;
			msk = new GuiMask (_tex);
			w0 = tex.sizes.x;
			h0 = tex.sizes.y;
		}

		public void setProgress (float _prg)
		{
			msk.setWidth (w0 * _prg, 1);
		}

		public void setProgressInv (float _prg)
		{
			msk.setPlace (w0 * _prg, h0, w0 - w0 * _prg, 0);
		}

		public void setTexture (Texture2D _scala)
		{
			tex.texture = _scala;
		}
	}
}
