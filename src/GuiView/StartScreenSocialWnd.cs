/*
 * Corner panel on the start screen that offers a social-share reward. It anchors itself near the
 * top-right corner, clear of the down bar, and lays out a back panel, one visible network icon, a
 * description and a gold icon. Touching the panel raises EventButPressed on its transform.
 * setRewardGiven hides the gold icon and swaps the text, while setGray either dims the text or
 * runs a tween that restores it and shows a toast.
 */
using System;

using UnityEngine;

using Framework;
using Framework.Tweener;
using Shared;

using Game;

namespace GuiView
{
	public class StartScreenSocialWnd : Window
	{
		float ratio;
		IGuiTransform icoTr, descTr;
		
		public StartScreenSocialWnd(uint _z) : base(BehaviourScript.get().startScreenSocial, 0, _z)
		{
			ratio = WndSizes.getGameRatio();
			
			// The anchor sits 295*ratio px in from the right edge, and 70*ratio px plus the
			// down-bar height in from the top. Each offset is divided by sw or sh to give a
			// fraction.
			trnsfrm.localPosition = MyVector2.set(1 - (295 * ratio) / WndSizes.sw, 1 - (70 * ratio + WndSizes.getStartDownBarHeight()) / WndSizes.sh);
			positioning();
			
			addTouchZoneGuiTexture(trnsfrm.FindGui("info_back").FindGui("tut_c_c").guiTexture).addTouchListener<CmdTouchWndBegins>(onBtnAccept);
		}
		
		private void onBtnAccept(CmdTouchWndBegins _cmd)
		{
			trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed(1, null));
		}
		
		private void positioning()
		{
			float wdc = 570;
			float hei = 230;

			var back = trnsfrm.FindGui("info_back");
			Rect rct = new Rect(-wdc / 2 * ratio, -hei / 2 * ratio, wdc * ratio, hei * ratio);
			Slice9Scale.placeItemBack(back, ref rct, ratio, "tut");

			var gui = trnsfrm.FindGui("OK_ico");
			gui.guiTexture.scaleRect(ratio * 1.4f);
			gui.localPosition = MyVector2.set(90 * ratio * 0, 50 * ratio, CoordSpace.CS_SCREEN);
			gui.guiTexture.enabled = false;
			
			gui = trnsfrm.FindGui("FB_ico");
			gui.guiTexture.scaleRect(ratio * 1.4f);
			gui.localPosition = MyVector2.set(0 * ratio, 50 * ratio, CoordSpace.CS_SCREEN);

			descTr = trnsfrm.FindGui("desc_tf");
			descTr.guiText.text = StartLocalize.GetTitle("Social");
			descTr.guiText.fontSize = (int)(40 * ratio);
			descTr.localPosition = MyVector2.set(0, -10 * ratio, CoordSpace.CS_SCREEN);
			
			var rt = descTr.guiText.GetScreenRect();
			
			icoTr = trnsfrm.FindGui("gold_ico");
			icoTr.guiTexture.scaleRect(ratio * 1.5f);
			// A zero text width falls back to a fixed x of 208*ratio. Otherwise the gold icon sits
			// 58*ratio px inside the right end of the half-width text.
			if(rt.width == 0)
			{
				icoTr.localPosition = MyVector2.set(208 * ratio, -74 * ratio, CoordSpace.CS_SCREEN);
			}
			else
			{
				icoTr.localPosition = MyVector2.set(rt.width / 2 - 58 * ratio, -74 * ratio, CoordSpace.CS_SCREEN);
			}
		}
		
		public void setRewardGiven(bool _b)
		{
			icoTr.guiTexture.enabled = !_b;
			descTr.guiText.text = _b ? StartLocalize.GetTitle("SocialGiven") : StartLocalize.GetTitle("Social");
		}
		
		public void setGray(bool _b)
		{
			if(_b)
			{
				descTr.guiText.material.color = new Color(1, 1, 1, 0.5f);
			}
			else
			{
				// onUpdate is empty, so the text stays at half alpha until onComplete resets it.
				TweenParams tp = new TweenParams(0, 1, 1, Transition.Type.LINEAR, onUpdate, null, onComplete);
				Tweener.addTween(tp);
			}
		}
		
		void onUpdate(float _val, object _params = null)
		{
		}
		
		void onComplete(object _params = null)
		{
			descTr.guiText.material.color = new Color(1, 1, 1, 1);
			BelvoNo.getMisc().makeToast(StartLocalize.GetTitle("SocialToast"));
		}
	}
}
