/*
 * Defines the tip direction values and a window that records the screen scale. Also provides
 * placeTutorial, which the tip classes here call to set the text, shift it toward the pointer side
 * and size its background.
 */
using UnityEngine;
using Framework;

namespace GuiView
{
	public enum TipType
	{
		TIP_UP,
		TIP_LEFT,
		TIP_DOWN,
		TIP_RIGHT,
		TIP_TOP,
		TIP_BOTTOM,
		TIP_STOP
	}

	public class SimpleTip : Window, IRemovedFromStage
	{
		private bool needHide;

		public float ratio;
		public float sw;
		public float sh;
		public float rx;
		public float ry;

		public SimpleTip (Object _prefab, uint _z, bool _needHide = true) : base (_prefab,0,_z)
		{
            sw = Screen.width;
            sh = Screen.height;
            // Scale fits a 1024x768 layout: at 1920x1080 it is min(1.875, 1.40625) = 1.40625.
            ratio = Mathf.Min(sw / 1024f, sh / 768f);
            rx = ratio / Screen.width; ;
            ry = ratio / Screen.height;
			needHide = _needHide;
		}

		public void onRemovedFromStage ()
		{
			// With needHide, which is the default, removal from the stage also detaches the
			// transform.
			if (needHide) trnsfrm.hasParent = false;
		}

		public static void placeTutorial (IGuiTransform trnsfrm, float _x, float _y, float ratio, string _text, TipType _type, TipType _dir, bool noScale = false)
		{
			float c = 40 * ratio;
			IGuiTransform infoText = trnsfrm.FindGui ("Text");
			infoText.guiText.fontSize = (int)(35 * ratio);
			infoText.guiText.text = _text;
			Rect r = infoText.guiText.GetScreenRect ();
			MyVector2 xy = new MyVector2 (_x, _y, CoordSpace.CS_VIEWPORT);
			// For TIP_LEFT the text moves right by half its width minus c. At ratio 1 and a 300 px
			// text that is 110 px. TIP_RIGHT mirrors this and sets c to width minus 40*ratio.
			// TIP_UP and TIP_DOWN shift vertically with c starting at 20*ratio. Any other _dir
			// leaves the text centred on the anchor and c at 40*ratio.
			if (_dir == TipType.TIP_LEFT) {
				xy.x += (r.width / 2 - c) / Screen.width;
			} else if (_dir == TipType.TIP_RIGHT) {
				xy.x -= (r.width / 2 - c) / Screen.width;
				c = r.width - c;
			} else if (_dir == TipType.TIP_UP) {
				c = 20 * ratio;
				xy.y -= (r.height / 2 - c) / Screen.height;
				c = r.height - 65*ratio;
			} else if (_dir == TipType.TIP_DOWN) {
				c = 20 * ratio;
				xy.y += (r.height / 2 - c) / Screen.height;
			}
			infoText.localPosition = xy;
			
			// The rect is measured again after the move and shifted by the pixel gap between the
			// text's position and xy. It is then padded by 30*ratio on each side, 5*ratio below
			// and 15*ratio above before info_back is sized.
			r = infoText.guiText.GetScreenRect ();
			r.x -= (infoText.position.x - xy.x) * Screen.width;
			r.y -= (infoText.position.y - xy.y) * Screen.height;
			r.x -= 30 * ratio;
			r.y -= 5 * ratio;
			r.width += 60 * ratio;
			r.height += 20 * ratio;
			IGuiTransform infoBack = trnsfrm.FindGui ("info_back");
			if (noScale) {
				Slice9Tip.posItemBack(infoBack, ref r, "tut", _type, c);
			} else {
				Slice9Tip.placeItemBack(infoBack, ref r, ratio, "tut", _type, c);
			}
		}
	}
}
