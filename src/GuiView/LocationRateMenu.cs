/*
 * Rating panel on the location screen. It reads the same persisted flag as RateMenuScript, because
 * the key is built the same way, so rating in either place hides the prompt in both. With the flag
 * set, only the coming-soon placeholder is shown and no touch zone is added. Otherwise the rate
 * button is shown; pressing it opens the rating, switches to the placeholder and stores the flag.
 */
using System;
using Bill.Game;
using Framework;
using Game;
using UnityEngine;
using Shared;

namespace GuiView
{
	public class LocationRateMenu: Window
	{
		private string key;

		public LocationRateMenu(): base(BehaviourScript.get().locationRateMenu, 0, 0)
		{
			positioning();
			key= "Rate_occur"+Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			int num= Store.get().getInt(key);
			if(num!=0) {
				setRate(false);
				return;
			}
			setRate(true);
			ITouchZone but= addTouchZoneGuiTexture(trnsfrm.FindGui("but_accept").guiTexture);
			but.addTouchListener<CmdTouchWndBegins>(onBtnRate);
		}
		void onBtnRate(CmdTouchWndBegins _cmd)
		{
			BelvoNo.getMisc().rateApp();
			setRate(false);
			Store.get().setInt(key, 1);
		}
		void setRate(bool _b) {
			// The placeholder group and the rating group are always shown opposite each other.
			trnsfrm.FindGui("under_constr").guiTexture.enabled= !_b;
			trnsfrm.FindGui("tfComing").guiText.enabled= !_b;

			trnsfrm.FindGui("but_accept").guiTexture.enabled= _b;
			trnsfrm.FindGui("tfAccept").guiText.enabled= _b;
			trnsfrm.FindGui("tfInfo").guiText.enabled= _b;
		}
		private void positioning()
		{
			float width= Screen.width;
			float height= Screen.height;
			float width2= WndSizes.getModePanelWidth();
			float w0= 280, h0= 160;
			// Fits a 560x320 design panel, padded by 1.3 horizontally and 1.5 vertically, into the
			// width left after two mode panels. For width 1024, panel 200 and height 768 this is
			// min(624/728, 768/480) = 0.857.
			float ratio= Math.Min((width-2*width2)/(2*w0*1.3f), height/(2*h0*1.5f));
			// x is the centre of the region that remains after subtracting the two panel widths
			// from the left edge.
			trnsfrm.localPosition= MyVector2.set((width-2*width2)/2f/width, 0.5f, CoordSpace.CS_VIEWPORT);

			IGuiTransform gui1= trnsfrm.FindGui("menu_back");

			Rect rect= new Rect(-w0*ratio, -h0*ratio, w0*ratio*2, h0*ratio*2);
			Slice7Scale.placeItemBack(gui1, ref rect, "menu");

			IGuiTransform gui= trnsfrm.FindGui("but_accept");
			UsefulFunc.scaleRect(gui.guiTexture, ratio);
			gui.localPosition= MyVector2.set(0f, -100f*ratio/height, CoordSpace.CS_VIEWPORT);
			gui= trnsfrm.FindGui("tfAccept");
			gui.guiText.fontSize= (int)(40*ratio);
			gui.localPosition= MyVector2.set(0f, -108f*ratio/height, CoordSpace.CS_VIEWPORT);
			gui.guiText.text= UnlockedDesc.GetText("locationRateBut");
			gui.guiText.material.color= new Color(0,0,0);

			gui= trnsfrm.FindGui("tfTitle");
			gui.guiText.fontSize= (int)(60*ratio);
			gui.localPosition= MyVector2.set(0f, 130f*ratio/height, CoordSpace.CS_VIEWPORT);
			gui.guiText.text= UnlockedDesc.GetText("locationRateTitle");

			gui= trnsfrm.FindGui("tfInfo");
			gui.guiText.fontSize= (int)(38*ratio);
			gui.localPosition= MyVector2.set(0f, 45f*ratio/height, CoordSpace.CS_VIEWPORT);
			gui.guiText.text= UnlockedDesc.GetText("locationRateText");

			gui= trnsfrm.FindGui("under_constr");
			UsefulFunc.scaleRect(gui.guiTexture, ratio);
			gui.localPosition= MyVector2.set(0f, 0f*ratio/height, CoordSpace.CS_VIEWPORT);
			gui= trnsfrm.FindGui("tfComing");
			gui.guiText.fontSize= (int)(40*ratio);
			gui.localPosition= MyVector2.set(0f, -125f*ratio/height, CoordSpace.CS_VIEWPORT);
			gui.guiText.text= UnlockedDesc.GetText("comingSoon");
		}
	}
}
