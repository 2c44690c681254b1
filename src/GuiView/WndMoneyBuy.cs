using System;
using UnityEngine;
using Framework;
using Shared;
using Bill.Game;

namespace GuiView
{
	public class WndMoneyBuy : Window
	{
		private PotOfCurrency		potLacking;
		
		public WndMoneyBuy(uint _z) : base(BehaviourScript.get().prefabMenuBuyCash, 0, _z)
		{
			addTouchZoneGuiTexture(trnsfrm.FindGui("but_accept").guiTexture)
				.addTouchListener<CmdTouchWndBegins>(onBtnAccept);
			
			addTouchZoneGuiTexture(trnsfrm.FindGui("but_reject").guiTexture)
				.addTouchListener<CmdTouchWndBegins>(onBtnCancel);
			addTouchZoneEverywhere(false);
			// The window is centred in the viewport.
			trnsfrm.localPosition = MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);
			positioning();
		}
		
		private void onBtnAccept(CmdTouchWndBegins _cmd)
		{
			// setParams must have run first, or potLacking is null when passed to
			// initiatePurchase.
			BillingGame.get().initiatePurchase(potLacking);
			
			trnsfrm.hasParent = false;
		}
		
		private void onBtnCancel(CmdTouchWndBegins _cmd)
		{
			trnsfrm.hasParent = false;
		}
		
		public void setParams(PotOfCurrency _potLacking, int _propPrice)
		{
			potLacking = _potLacking;
			
			int	amount = potLacking.getAmount();
			int icoId = potLacking.getIcoId();
			
			bool	isGold = potLacking.getCurrency() == GameCurrency.GOLD;
			long	hasAmount = BillingGame.get().getBalance(potLacking.getCurrency()); 
			
			// The shortfall is the price minus the balance. A price of 5000 with 3200 held gives
			// 1800. It goes negative if the balance exceeds the price.
			long	reserve = _propPrice - hasAmount;

			
			
			//scan tfTitle
			IGuiTransform gt = trnsfrm.FindGui("tfTitle");
			gt.guiText.text = isGold ? SaleLocalize.GetText("MoneyTitleGold") : SaleLocalize.GetText("MoneyTitleCash");
			
			//scan tfText
			gt = trnsfrm.FindGui("tfText");
			string buyShopText = isGold ? SaleLocalize.GetText("MoneyTextGold") : SaleLocalize.GetText("MoneyTextCash");
			// Every "%" in the localized text is replaced by the formatted shortfall.
			buyShopText = buyShopText.Replace("%", UsefulFunc.toCashString(reserve.ToString()));
			gt.guiText.text = buyShopText;
			
			//scan tfText2
			gt = trnsfrm.FindGui("tfText2");
			buyShopText = isGold ? SaleLocalize.GetText("MoneyTextGold2") : SaleLocalize.GetText("MoneyTextCash2");
			buyShopText = buyShopText.Replace("%", UsefulFunc.toCashString(amount.ToString()));
			gt.guiText.text = buyShopText;
			
			//find img
			trnsfrm.FindGui("img").guiTexture.texture = Resources.Load("materials/bank/" + (isGold ? "gold" : "cash") + icoId.ToString()) as Texture;
		}
		
		private void positioning()
		{
			float ratio = WndSizes.getGameRatio();
			float	sy = 210f;
			float	sx = 370f;
			// The back panel is 740×420 design units centred on the window, then scaled by ratio.
			Rect    r = new Rect(-sx, -sy, 2*sx, 2*sy);
            UsefulFunc.scaleRect2(ref r, ratio);
            Slice7Scale.placeItemBack(trnsfrm.FindGui("menu_back"), ref r, "menu");
			
			//scan but_accept
			IGuiTransform  gt = trnsfrm.FindGui("but_accept");
			UsefulFunc.scaleRect(gt.guiTexture, ratio);
			// The buttons sit ±150 units from the centre, 52 units above the bottom edge. At ratio
			// 0.5 that is y = (-210 + 52) × 0.5 = -79.
			gt.localPosition = MyVector2.set(150f*ratio, (-sy + 52f)*ratio, CoordSpace.CS_SCREEN);
			
			//scan tfAccept
			gt = trnsfrm.FindGui("tfAccept");
			gt.guiText.fontSize = (int)(40.0f*ratio);
			// The label is 8 units lower than its button's centre.
			gt.localPosition = MyVector2.set(150f*ratio, (-sy + 44f)*ratio, CoordSpace.CS_SCREEN);
			gt.guiText.text = SaleLocalize.GetText("ButBuy");
			gt.guiText.material.color = new Color(0, 0, 0);
			
			
			//scan but_reject
			gt = trnsfrm.FindGui("but_reject");
			UsefulFunc.scaleRect(gt.guiTexture, ratio);
			gt.localPosition = MyVector2.set(-150f*ratio, (-sy + 52f)*ratio, CoordSpace.CS_SCREEN);
			
			//scan tfReject
			gt = trnsfrm.FindGui("tfReject");
			gt.guiText.fontSize = (int)(40.0f * ratio);
			gt.localPosition = MyVector2.set(-150f * ratio, (-sy + 44f) * ratio, CoordSpace.CS_SCREEN);
			gt.guiText.text = SaleLocalize.GetText("ButCancel");
			
			//scan tfTitle
			gt = trnsfrm.FindGui("tfTitle");
			gt.localPosition = MyVector2.set(0, (sy - 32f)*ratio, CoordSpace.CS_SCREEN);
			gt.guiText.fontSize = (int)(ratio*60.0f);
			
			//scan tfText
			gt = trnsfrm.FindGui("tfText");
			gt.localPosition = MyVector2.set(98f*ratio, (sy - 117)*ratio, CoordSpace.CS_SCREEN);
			gt.guiText.fontSize = (int)(ratio*45.0f);
			gt.guiText.material.color = new Color(0.9f, 0.9f, 0.9f);
			
			//scan tfText2
			gt = trnsfrm.FindGui("tfText2");
			// This places the text 95 units in from the right edge, at x = 275 before scaling.
			gt.localPosition = MyVector2.set(((float)(sx - 95))*ratio, (-sy + 160f)*ratio, CoordSpace.CS_SCREEN);
			gt.guiText.fontSize = (int)(ratio*45.0f);
			
			//scan img
			gt = trnsfrm.FindGui("img");
			// The icon is drawn at 80% of the scaled size.
			UsefulFunc.scaleRect(gt.guiTexture, ratio*0.8f);
			gt.localPosition = MyVector2.set(-235f*ratio, (sy - 100f)*ratio, CoordSpace.CS_SCREEN);
		}
	}
}
