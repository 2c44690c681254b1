/*
 * Popup for picking a social network to sign in with. It lays out a scaled back panel, a title, a
 * description, a close button and three network icons, with the OK icon hidden. Each icon gets a
 * touch zone enlarged past its edges. Tapping an icon asks the social service to sign in with that
 * network and then detaches the window, while the close button only detaches it.
 */
using UnityEngine;

using Framework;
using Framework.Tweener;
using Shared;

using Game;

using com.renvoto.social;

namespace GuiView
{
	public class SocialSelectWnd : Window
	{
		public SocialSelectWnd(uint _z) : base(BehaviourScript.get().socialShareSelect, 0, _z)
		{
			positioning();
			
			trnsfrm.localPosition = MyVector2.set(0.5f, 0.5f);
			
			var ico = trnsfrm.FindGui("OK_ico").guiTexture;
			// The zone starts at -0.2 of the icon size and spans 1.4 of it. A 100x100 icon
			// therefore gets a 140x140 zone that reaches 20 px past each edge.
			addTouchZoneGuiTexture(ico,
				-0.2f * ico.sizes.x, -0.2f * ico.sizes.y,
				1.4f * ico.sizes.x, 1.4f * ico.sizes.y).addTouchListener<CmdTouchWndBegins>(onOkBut);

			ico = trnsfrm.FindGui("FB_ico").guiTexture;
			addTouchZoneGuiTexture(ico,
				-0.2f * ico.sizes.x, -0.2f * ico.sizes.y,
				1.4f * ico.sizes.x, 1.4f * ico.sizes.y).addTouchListener<CmdTouchWndBegins>(onFbBut);

			ico = trnsfrm.FindGui("GP_ico").guiTexture;
			addTouchZoneGuiTexture(ico,
				-0.2f * ico.sizes.x, -0.2f * ico.sizes.y,
				1.4f * ico.sizes.x, 1.4f * ico.sizes.y).addTouchListener<CmdTouchWndBegins>(onGpBut);

			addTouchZoneGuiTexture(trnsfrm.FindGui("close_but").guiTexture).addTouchListener<CmdTouchWnd>(onClose);
			addTouchZoneEverywhere();
		}

		private void onOkBut(CmdTouchWndBegins _cmd)
		{
			ISocialServiceInstance.get().signIn(SOCIAL_NETWORK.OK);
			// Clearing hasParent is the same action the close button performs, so a sign-in choice
			// also dismisses the popup.
			trnsfrm.hasParent = false;
		}
		
		private void onFbBut(CmdTouchWndBegins _cmd)
		{
			ISocialServiceInstance.get().signIn(SOCIAL_NETWORK.FB);
			trnsfrm.hasParent = false;
		}
		
		private void onGpBut(CmdTouchWndBegins _cmd)
		{
			ISocialServiceInstance.get().signIn(SOCIAL_NETWORK.GP);
			trnsfrm.hasParent = false;
		}
		
		private void onClose(CmdTouchWnd _cmd)
		{
			trnsfrm.hasParent = false;
		}
		
		private void positioning()
		{
			float sw = WndSizes.sw;
			float sh = WndSizes.sh;
			float r = WndSizes.getGameRatio();
			
			IGuiTransform item;

			item = trnsfrm.FindGui("menu_back");
			float wdc = 320;
			float hei = 190;
			// Before scaling by the game ratio, the back rectangle is 640x380 and centred on the
			// origin.
			Rect rct = new Rect(-wdc, -hei, wdc * 2, hei * 2);
			UsefulFunc.scaleRect2(ref rct, r);
			Slice7Scale.placeItemBack(item, ref rct, "menu");

			item = trnsfrm.FindGui("title_tf");
			item.guiText.fontSize = (int)(60 * r);
			item.localPosition = MyVector2.set(0, 155 * r / sh);
			item.guiText.text = "SHARE WITH FRIENDS";
			item.guiText.text = "USE PHOTO FROM";

			item = trnsfrm.FindGui("desc_tf");
			item.guiText.fontSize = (int)(40 * r);
			item.localPosition = MyVector2.set(0, -65 * r / sh);
			item.guiText.text = "Share your progress with your\nfriends on Facebook or Twitter to earn $50";
			item.guiText.text = "Tap to select ";

			item = trnsfrm.FindGui("close_but");
			item.guiTexture.scaleRect(r * 0.75f);
			// Pixel offsets are scaled by r and divided by sw or sh to give screen fractions. For
			// example, with r = 1 and sw = 1280, (320 - 5) / 1280 ≈ 0.246, which puts the button
			// near the panel's right edge.
			item.localPosition = MyVector2.set((wdc - 5) * r / sw, (hei  - 5) * r / sh);
			
			var On = trnsfrm.FindGui("OK_ico");
			On.guiTexture.scaleRect(r * 1.5f);
			
			var Fb = trnsfrm.FindGui("FB_ico");
			Fb.guiTexture.scaleRect(r * 1.5f);
			
			var Gp = trnsfrm.FindGui("GP_ico");
			Gp.guiTexture.scaleRect(r * 1.5f);
			
			On.guiTexture.enabled = false;
			// With the OK icon disabled, the FB and GP icons sit 90 scaled px to the right and
			// left of centre.
			Fb.localPosition = MyVector2.set(90 * r / sw, 20 * r / sh);
			Gp.localPosition = MyVector2.set(-90 * r / sw, 20 * r / sh);
		}
	}

}
