/*
 * A bottom bar window that places its cash_active and gold_passive textures, scaled by the
 * down-bar ratio.
 */
using UnityEngine;
using Framework;
using Shared;

namespace GuiView
{
	public class LeadDownBar : Window
	{
		public LeadDownBar(uint _z) : base(0, _z)
		{
			trnsfrm.localPosition = MyVector2.set(0, 0, CoordSpace.CS_VIEWPORT);
			positioning();
		}
	


		private void positioning()
		{
			float h = WndSizes.sh;
			float w = WndSizes.sw;
			float ratio = WndSizes.getDownBarRatio();
			float zoom = 1.35f;

			IGuiTransform act = trnsfrm.FindGui("cash_active");
			UsefulFunc.scaleRect(act.guiTexture, ratio);
			// Both textures share one spot: horizontally centred and 125*ratio pixels up from the
			// bottom, converted to viewport units by dividing by the screen height.
			act.localPosition = MyVector2.set(0.5f, 125*ratio/h, CoordSpace.CS_VIEWPORT);

			IGuiTransform pas = trnsfrm.FindGui("gold_passive");
			UsefulFunc.scaleRect(pas.guiTexture, ratio);
			pas.localPosition = MyVector2.set(0.5f, 125*ratio/h, CoordSpace.CS_VIEWPORT);
		}
	}
}
