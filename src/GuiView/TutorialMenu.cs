/*
 * Base popup window built from the mode-unlocked prefab and centred on screen. A touch on the
 * accept button, or anywhere else in the window, detaches the window and dispatches a button event
 * with id 1 for its owner. setMenuContent fills the button label, title, text and icon, and
 * positioning lays them out for the screen size.
 */
using System;
using Framework;
using UnityEngine;

namespace GuiView
{
	public class TutorialMenu : Window
	{
		public TutorialMenu(uint _z)
			: base(TutorialScript.get().prefabNewModeUnlocked, 0, _z)
		{
			trnsfrm.localPosition = MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);

			positioning();

			addTouchZoneGuiTexture(trnsfrm.FindGui("but_accept").guiTexture).addTouchListener<CmdTouchWndBegins>(onBtnAccept);
			// to avoid overflow (so if touch on TUTORIAL window  captures by panel's touchzone the closePanel does not work)
			addTouchZoneEverywhere().addTouchListener<CmdTouchWndBegins>(onBtnAccept);
		}

		void closeMenu()
		{
			trnsfrm.hasParent = false;
		}

		private void onBtnAccept(CmdTouchWndBegins _cmd)
		{
			closeMenu();
			trnsfrm.dispatchEvent(new EventButPressed(1));
		}

		public void setMenuContent( string _title, string _desc, string _butName, Texture _tex)
		{
			IGuiTransform tr;

			tr = trnsfrm.FindGui("tfAccept");
			tr.guiText.text = _butName;
			tr = trnsfrm.FindGui("tfTitle");
			tr.guiText.text = _title;
			tr = trnsfrm.FindGui("tfText");
			tr.guiText.text = _desc;
			tr = trnsfrm.FindGui("modeIcon");
			tr.guiTexture.texture = _tex;

		}

		private void positioning()
		{
			MyVector2 vec = new MyVector2();
			IGuiTransform trFind;

            // Fits a 1024x768 design inside the screen; at 1280x720 the ratio is 0.9375.
            float curScaleRatio = Math.Min(Screen.width / 1024f, Screen.height / 768f);
			// Dividing by the screen size turns offsets in design pixels into viewport fractions;
			// at 1024x768, 150 pixels becomes about 0.146.
			float curScaleRatioX = curScaleRatio / Screen.width;
			float curScaleRatioY = curScaleRatio / Screen.height;

            trFind = trnsfrm.FindGui("menu_back");

            // The menu background is 718 by 345 design pixels, centred on the window origin.
            Rect rc = new Rect(-359f, -172f, 718f, 345f);
            Shared.UsefulFunc.scaleRect2(ref rc, curScaleRatio);
            Slice7Scale.placeItemBack(trFind, ref rc, "menu");

			// This is half the background height, so the offsets below are measured from its top
			// and bottom edges.
			float titleHeightIn3 = 172.5f;
			trFind = trnsfrm.FindGui("but_accept");
			Shared.UsefulFunc.scaleRect(trFind.guiTexture, curScaleRatio);
			vec.Set(150 * curScaleRatioX, (-titleHeightIn3 + 52f) * curScaleRatioY);
			trFind.localPosition = vec;

			trFind = trnsfrm.FindGui("tfAccept");
			// Font sizes are cut down to whole pixels; at ratio 0.75 the label gets 30 and the
			// title 45.
			trFind.guiText.fontSize = (int)(40 * curScaleRatio);
			vec.Set(150 * curScaleRatioX, (-titleHeightIn3 + 44f) * curScaleRatioY);
			trFind.localPosition = vec;
			trFind.guiText.material.color = new Color(0,0,0);

			trFind = trnsfrm.FindGui("tfTitle");
			vec.Set(0, (titleHeightIn3 - 32f) * curScaleRatioY);
			trFind.localPosition = vec;
			trFind.guiText.fontSize = (int)(curScaleRatio * 60);

			trFind = trnsfrm.FindGui("tfText");
			vec.Set(-80 * curScaleRatioX, (titleHeightIn3 - 107f) * curScaleRatioY);
			trFind.localPosition = vec;
			trFind.guiText.fontSize = (int)(curScaleRatio * 40);
			trFind.guiText.material.color = new Color(0.9f, 0.9f, 0.9f);

			trFind = trnsfrm.FindGui("modeIcon");
			Shared.UsefulFunc.scaleRect(trFind.guiTexture, curScaleRatio);

			vec.Set(-220 * curScaleRatioX, -5 * curScaleRatioY);
			trFind.localPosition = vec;

			trFind = trnsfrm.FindGui("x2");
			Shared.UsefulFunc.scaleRect(trFind.guiTexture, curScaleRatio * 1.5f);
			vec.Set(-150 * curScaleRatioX, -55 * curScaleRatioY);
			trFind.localPosition = vec;
			// The multiplier badge starts hidden, and ModeUnlockedWnd shows it for levels above 1.
			trFind.guiTexture.enabled = false;
		}
	}
}
