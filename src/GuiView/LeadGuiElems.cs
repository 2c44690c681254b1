/*
 * Lays out the leaderboard backdrop by scaling a 1024x768 design to the screen width, and lets the
 * caller show or hide its three back slices and three texts together.
 */
using Framework;
using GuiView;

namespace GuiView
{
	public class LeadGuiElems
	{
		private IWndTransform trnsfrm;

		public LeadGuiElems(IWndTransform _trnsfrm)
		{
			trnsfrm = _trnsfrm;
			positioning();
		}

		public void setBackVisible(bool _b)
		{
			trnsfrm.FindGui("back_c_t").guiTexture.enabled = _b;
			trnsfrm.FindGui("back_c_d").guiTexture.enabled = _b;
			trnsfrm.FindGui("back_c_c").guiTexture.enabled = _b;
			trnsfrm.FindGui("tfTitle").guiText.enabled = _b;
			trnsfrm.FindGui("tfScore").guiText.enabled = _b;
			trnsfrm.FindGui("tfScore2").guiText.enabled = _b;
		}

		private void positioning()
		{
			float _width = 1024f;
			float _height = 768f;

			float curScaleRatio = (WndSizes.sw / _width);

			IGuiTransform tr = trnsfrm.FindGui("screen6");
			tr.guiTexture.sizes = MyVector2.set(_width * curScaleRatio, _height * curScaleRatio, CoordSpace.CS_SCREEN);
			tr.localPosition = MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);

			// Makes a full-width strip 305 scaled pixels tall, whose top is half of the screen
			// height minus 330 scaled pixels; at 1024x768 it starts at 219.
			UnityEngine.Rect rcBack = new UnityEngine.Rect( 0, (WndSizes.sh - 330.0f * curScaleRatio) / 2.0f, WndSizes.sw, 305.0f * curScaleRatio);

			Slice3Scale.placeItemBack(trnsfrm, ref rcBack, curScaleRatio, "back");
		}
	}
}
