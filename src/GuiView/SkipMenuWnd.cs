/*
 * Builds the skip-purchase dialog, lays out its parts for the current screen, and handles its two
 * buttons. Accept dispatches a CmdBuyGameModeSkipQ request and closes the dialog, and reject only
 * closes it. Layout offsets are written in pixels of a 768-pixel-high design and turned into
 * viewport fractions by dividing the scaled values by the screen size.
 */
using Bill.Ui;

using Framework;
using Shared;
using UnityEngine;

namespace GuiView
{
public class SkipMenuWnd : Framework.Window
{
	public SkipMenuWnd (uint _z) : base (BehaviourScript.get().skipMenu, 0, _z)
	{
		positioning ();
		
		addTouchZoneGuiTexture(trnsfrm.FindGui("but_accept").guiTexture, null, false, false).addTouchListener<Framework.CmdTouchWndBegins>(onBtnBuy);
		addTouchZoneGuiTexture(trnsfrm.FindGui("but_reject").guiTexture, null, false, false).addTouchListener<Framework.CmdTouchWndBegins>(onBtnCancel);
	}

	void onBtnBuy (Framework.CmdTouchWndBegins _cmd)
	{
		Framework.FW.dispatchCmd (Bill.Game.CmdBuyGameModeSkipQ.init());
		trnsfrm.hasParent = false;
	}
	
	void onBtnCancel (Framework.CmdTouchWndBegins _cmd)
	{
		trnsfrm.hasParent = false;
	}
	
	
	private void positioning ()
	{
		float _sw = UnityEngine.Screen.width;
		float _sh = UnityEngine.Screen.height;
		// ratio scales by height only. For example, at 1024x768 ratio is 1 and rx is 1/1024, so an
		// offset of 150*rx is about 0.146 of the viewport width.
		float ratio = _sh/768.0f;
		float rx = ratio / UnityEngine.Screen.width;
		float ry = ratio / UnityEngine.Screen.height;
		
		float sagY = 140.0f;
		
		MyVector2 v = new MyVector2();
		
		IGuiTransform trInfo = trnsfrm.FindGui("info_back");
		// The info panel and the skip2 icon are drawn 25% larger than the buttons, and the 515x225
		// panel rectangle is centred on the origin.
		float info_ratio = ratio * 1.25f;
		Rect r = new Rect (-515f/2*info_ratio, -225f/2*info_ratio, 515*info_ratio, 225*info_ratio);
        Slice9Scale.placeItemBack(trInfo, ref r, info_ratio, "info");
        MyVector2 pos = new MyVector2(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);
        trInfo.localPosition = pos;
		
		
		IGuiTransform tempTr = trnsfrm.FindGui("skip2");
		UsefulFunc.scaleRect(tempTr.guiTexture, ratio*1.25f);
		// Places skip2 230 design pixels left of and 35 above the panel centre, using the same
		// 1.25 scale as the panel.
		v.Set(pos.x - (300 - 70) * ratio * 1.25f / _sw, pos.y + (85 - 50) * ratio*1.25f/_sh);
		tempTr.localPosition = v;
		
		
		// acept but
		tempTr = trnsfrm.FindGui("but_accept");
		Shared.UsefulFunc.scaleRect (tempTr.guiTexture, ratio);
		// Buttons sit 150 design pixels either side of centre and 88 below it (-140+52); their
		// labels sit 8 pixels lower still (-96).
		v.Set (pos.x + 150*rx, pos.y + (-sagY + 52)*ry);
		tempTr.localPosition = v;
		
		tempTr = trnsfrm.FindGui("tfAccept");
		tempTr.guiText.fontSize = (int)(40*ratio);
		v.Set (pos.x + 150*rx, pos.y + (-sagY + 44)*ry);
		tempTr.localPosition = v;
		tempTr.guiText.text = GameLocalize.GetText ("ButBuyWin");
		tempTr.guiText.material.color = new Color(0,0,0);
		
		// reject but
		tempTr = trnsfrm.FindGui("but_reject");
		Shared.UsefulFunc.scaleRect (tempTr.guiTexture, ratio);
		v.Set (pos.x - 150*rx, pos.y + (-sagY + 52)*ry);
		tempTr.localPosition = v;
		
		tempTr = trnsfrm.FindGui("tfReject");
		tempTr.guiText.fontSize = (int)(40*ratio);
		v.Set (pos.x - 150*rx, pos.y + (-sagY + 44)*ry);
		tempTr.localPosition = v;
		tempTr.guiText.text = GameLocalize.GetText ("ButSkipBuyWin");
		
		// info text
		tempTr = trnsfrm.FindGui("tfInfo");
		tempTr.guiText.fontSize = (int)(40*ratio);
		v.Set (pos.x - 160*ratio/_sw, pos.y + 70*ratio/_sh);
		tempTr.localPosition = v;
		
		// The localized text must contain a '%', since parts[1] is read without a check; "10" is
		// put in its place.
		string[] parts = GameLocalize.GetText ("BuyWinText").Split(new char[]{'%'});
		string part1 = parts[0];
		string part2 = parts[1];
		// The text is first set to part1 plus four spaces only to measure its on-screen width, and
		// then replaced with the full sentence.
		tempTr.guiText.text = part1 + "    ";
		float partWidth = tempTr.guiText.GetScreenRect().width;
		tempTr.guiText.text = part1 + "    10" + part2;
		
		tempTr = trnsfrm.FindGui("gold");
		Shared.UsefulFunc.scaleRect (tempTr.guiTexture, ratio * 1.5f);
		// Moves the gold icon right from its own current position by the measured width plus 28
		// design pixels, and 17 pixels down, so it lines up with the spaces before the number.
		v.Set (tempTr.localPosition.x + partWidth/_sw + 28*rx, tempTr.localPosition.y - 17*ry);
		tempTr.localPosition = v;
	}
	
	
}
}
