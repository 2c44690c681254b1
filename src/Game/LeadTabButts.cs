/*
 * Drives a two-tab switch: the passive and active textures of both tabs are scaled by the footer
 * ratio and stacked at one viewport point, so only the enabled ones show. Touching the first tab's
 * passive texture (zone id true) or the second's (zone id false) swaps the enabled pair and
 * reports tab 0 or 1 to the callback. The first tab starts active.
 */
using Framework;
using Shared;
using GuiView;

namespace Game
{
	public class LeadTabButts
	{
		public delegate void LeadTabCallback(int _tab);
		private LeadTabCallback callFunc;

		private IWndTransform trnsfrm;
		private IGuiTransform but1, but2, but3, but4;

		public LeadTabButts(IWndTransform _trnsfrm, LeadTabCallback _callFunc)
		{
			trnsfrm = _trnsfrm;
			callFunc = _callFunc;

			positioning();
			
			setFirstActive(true);

			trnsfrm.window.addTouchZoneGuiTexture(but1.guiTexture, true).addTouchListener<CmdTouchWndBegins>(onTabBtntouched);
			trnsfrm.window.addTouchZoneGuiTexture(but3.guiTexture, false).addTouchListener<CmdTouchWndBegins>(onTabBtntouched);
		}

		void positioning()
		{
			float sh = WndSizes.sh;
			float sw = WndSizes.sw;

			float scaleFooter = GuiView.WndSizes.getDownBarRatio();
			but1 = trnsfrm.FindGui("but1_passive");
			Shared.UsefulFunc.scaleRect(but1.guiTexture, scaleFooter);
			// This is a height of 125 footer-scaled pixels turned into a viewport fraction; at
			// scale 1 on a 768-pixel-high screen it is about 0.163.
			but1.localPosition = MyVector2.set(0.5f, 125 * scaleFooter / sh, CoordSpace.CS_VIEWPORT);

			but2 = trnsfrm.FindGui("but1_active");
			Shared.UsefulFunc.scaleRect(but2.guiTexture, scaleFooter);
			but2.localPosition = MyVector2.set(0.5f, 125 * scaleFooter / sh, CoordSpace.CS_VIEWPORT);

			but3 = trnsfrm.FindGui("but2_passive");
			Shared.UsefulFunc.scaleRect(but3.guiTexture, scaleFooter );
			but3.localPosition = MyVector2.set(0.5f, 125 * scaleFooter / sh, CoordSpace.CS_VIEWPORT);
			
			but4 = trnsfrm.FindGui("but2_active");
			Shared.UsefulFunc.scaleRect(but4.guiTexture, scaleFooter );
			but4.localPosition = MyVector2.set(0.5f, 125 * scaleFooter / sh, CoordSpace.CS_VIEWPORT);
		}

		void setFirstActive(bool _b)
		{
			but1.guiTexture.enabled = !_b;
			but2.guiTexture.enabled = _b;
			but3.guiTexture.enabled = _b;
			but4.guiTexture.enabled = !_b;
		}

		private void onTabBtntouched(CmdTouchWndBegins _tch)
		{
			// The zone id given when the zone was added tells which tab was touched.
			bool b = (bool)_tch.zoneID;
			setFirstActive(b);
			callFunc(b ? 0 : 1);
		}
	}

}
