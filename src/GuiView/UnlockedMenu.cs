/*
 * Builds a centred modal that offers an item to unlock, to buy or to buy on sale, with accept and
 * reject buttons. The constructor lays out every element at a scale fitted to a 1024x768 design.
 * setWndParams then fills in the texts and icons for the menu type. Either button dispatches
 * EventButPressed (1 for accept, 0 for reject) and detaches the window. UnlockedTableMenu adds a
 * sized item picture and sets its texture.
 */
using System;
using Framework;
using Bill.Game;
using Shared;
using UnityEngine;

namespace GuiView
{
	public class UnlockedMenu : Window
    {
        /// <summary>
        /// Fit scale from design pixels. rx and ry turn scaled design pixels into viewport offsets
        /// from the window centre, and subclasses use them too.
        /// </summary>
        protected float ratio;
        protected float rx;
        protected float ry;

        /// <summary>
        /// Half of the design width and height, used to place items relative to the window edges.
        /// </summary>
        private float wndWidth, wndHeight;
        protected GamePropertyType type;
        private int propId = 0;
        private UnlockedMenuType menuType;
        
        public UnlockedMenu(GameObject _prefab, uint _z, float _width, float _height) : base(_prefab, 0, _z)
        {
            addTouchZoneGuiTexture(trnsfrm.FindGui("but_accept").guiTexture).addTouchListener<CmdTouchWndBegins>(onBtnShop);
            addTouchZoneGuiTexture(trnsfrm.FindGui("but_reject").guiTexture).addTouchListener<CmdTouchWndBegins>(onBtnCancel);
            addTouchZoneEverywhere(false);

            positioning(_width, _height);
        }

        private void onBtnShop(CmdTouchWndBegins _cmd)
        {
            trnsfrm.dispatchEvent(new EventButPressed(1));
            closeMenu();
        }
        
        private void onBtnCancel(CmdTouchWndBegins _cmd)
        {
            trnsfrm.dispatchEvent(new EventButPressed(0));
            closeMenu();
        }
        
        private void closeMenu()
        {
            trnsfrm.hasParent = false;
        }

        /// <summary>
        /// Reject reads as reject for a sale and cancel otherwise; accept reads as buy for BUY and
        /// shop otherwise. UNLOCK shows the new badge and only the item title. The other types show
        /// a price with a currency icon.
        /// </summary>
        public virtual void setWndParams(string _titleText, Texture _texShop, UnlockedMenuType _menuType, GamePrice _price, int _propId) 
        {
            propId = _propId;
            menuType = _menuType;

            IGuiTransform tf = trnsfrm.FindGui("tfReject");
            tf.guiText.text = menuType == UnlockedMenuType.SALE ? SaleLocalize.GetText("ButReject") : SaleLocalize.GetText("ButCancel");
            tf = trnsfrm.FindGui("tfAccept");
            tf.guiText.text = menuType == UnlockedMenuType.BUY ? SaleLocalize.GetText("ButBuy") : SaleLocalize.GetText("ButShop");
            
            tf = trnsfrm.FindGui("new");
            tf.guiTexture.enabled = menuType == UnlockedMenuType.UNLOCK;
            
            trnsfrm.FindGui("offer").guiTexture.enabled = menuType == UnlockedMenuType.SALE;
            trnsfrm.FindGui("cash").guiTexture.enabled = (menuType != UnlockedMenuType.UNLOCK);
            trnsfrm.FindGui("gold").guiTexture.enabled = (menuType != UnlockedMenuType.UNLOCK);

            trnsfrm.FindGui("tfTitle").guiText.text = (menuType == UnlockedMenuType.SALE ? SaleLocalize.GetText("OfferTitle") : 
                (menuType == UnlockedMenuType.UNLOCK ? SaleLocalize.GetText("NewTitle") : SaleLocalize.GetText("BuyTitle")));

            if(menuType == UnlockedMenuType.UNLOCK)
            {
                trnsfrm.FindGui("tfItem").guiText.text = _titleText;
                return;
            }

            // The price is measured alone, then the full line. The text is centred, so its right
            // end sits at currW/2 and the price fills the last oldW. The icon therefore goes just
            // left of the price with a scaled 12-pixel gap: currW 400, oldW 80 and ratio 1 give
            // 108 pixels right of centre.
            string priceStr = NumForm.splitCashVal(_price.getValue());
            IGuiText tfItem = trnsfrm.FindGui("tfItem").guiText;
            tfItem.text = menuType == UnlockedMenuType.SALE ? priceStr + " !" : priceStr;
            float oldW = tfItem.GetScreenRect().width;
            tfItem.text = menuType == UnlockedMenuType.SALE ? _titleText + "  " + SaleLocalize.GetText("OfferOnly") + "      " + priceStr + " !" 
                : _titleText + " " + SaleLocalize.GetText("BuyFor") + "       " + priceStr;
            float currW = tfItem.GetScreenRect().width;
            MyVector2 cashpos = new MyVector2();
            IGuiTransform gui = trnsfrm.FindGui("cash");
            cashpos.Set((currW/2 - oldW - 12 * ratio)/Screen.width, (wndHeight - 110) * ry);
            gui.localPosition = cashpos;
            // Both icons share this position; only the one matching the price's currency is shown.
            gui.guiTexture.enabled = _price.getCurrency() == GameCurrency.CASH;
            
            gui = trnsfrm.FindGui("gold");
            gui.localPosition = cashpos;
            gui.guiTexture.enabled = _price.getCurrency() == GameCurrency.GOLD;
        }
        
        private void positioning(float _wndWidth, float _wndHeight)
        {
            trnsfrm.localPosition = MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);
            MyVector2 pos = new MyVector2();

            // Min keeps the whole window on screen. For example, 2048x1536 gives ratio 2 and rx =
            // 2/2048, so 150 design pixels is about 0.146 of the width.
            ratio = Math.Min(Screen.width / 1024f, Screen.height / 768f);
            rx = ratio / Screen.width;
            ry = ratio / Screen.height;

            wndWidth = _wndWidth / 2;
            wndHeight = _wndHeight / 2;

            IGuiTransform tfWnd;
            // Background rect centred on the window, scaled to the full design size.
            Rect rctArea = new Rect(-wndWidth * ratio, -wndHeight * ratio, wndWidth * ratio * 2, wndHeight * ratio * 2);
            Slice7Scale.placeItemBack(trnsfrm.FindGui("menu_back"), ref rctArea, "menu");
            
            tfWnd = trnsfrm.FindGui("but_accept");
            // Buttons sit 150 design pixels either side of centre, 52 above the bottom edge; their
            // labels sit 8 lower.
            pos.Set(150 * rx, (-wndHeight + 52) * ry);
            tfWnd.localPosition = pos;
            tfWnd.guiTexture.scaleRect(ratio);

            tfWnd = trnsfrm.FindGui("tfAccept");
            tfWnd.guiText.fontSize = (int)(40 * ratio);
            tfWnd.guiText.material.color = new Color(0.0f, 0.0f, 0.0f);
            pos.Set(150 * rx, (-wndHeight + 44) * ry);
            tfWnd.localPosition = pos;

            tfWnd = trnsfrm.FindGui("but_reject");
            tfWnd.guiTexture.scaleRect(ratio);
            pos.Set(-150 * rx, (-wndHeight + 52) * ry);
            tfWnd.localPosition = pos;

            tfWnd = trnsfrm.FindGui("tfReject");
            tfWnd.guiText.fontSize = (int)(40 * ratio);
            pos.Set(-150 * rx, (-wndHeight + 44) * ry);
            tfWnd.localPosition = pos;

            tfWnd = trnsfrm.FindGui("tfTitle");
            tfWnd.guiText.fontSize = (int) (ratio * 60);
            pos.Set(0, (wndHeight - 32) * ry);
            tfWnd.localPosition = pos;

            tfWnd = trnsfrm.FindGui("tfItem");
            pos.Set(0, (wndHeight - 97) * ry);
            tfWnd.localPosition = pos;
            tfWnd.guiText.fontSize = (int)(ratio * 30);
            tfWnd.guiText.material.color = new Color(0.9f, 0.9f, 0.9f);

            tfWnd = trnsfrm.FindGui("new");
            tfWnd.guiTexture.scaleRect(ratio);
           
            // The new, offer and cash icons start at the top-left corner. setWndParams later moves
            // cash next to the price.
            pos.Set(-330 * rx, (wndHeight - 35) * ry);
            tfWnd.localPosition = pos;
            
            tfWnd = trnsfrm.FindGui("offer");
            tfWnd.guiTexture.scaleRect(ratio);
            pos.Set(-330 * rx, (wndHeight - 35) * ry);
            tfWnd.localPosition = pos;

            tfWnd = trnsfrm.FindGui("cash");
            tfWnd.guiTexture.scaleRect(ratio);
            pos.Set(-330 * rx, (wndHeight - 35) * ry);
            tfWnd.localPosition = pos;

            tfWnd = trnsfrm.FindGui("gold");
            tfWnd.guiTexture.scaleRect(ratio);
        }
    }
    
    /// <summary>
    /// Table variant: a 718x551 window with a 541x312 picture of the item placed 10 design pixels
    /// below centre.
    /// </summary>
    public class UnlockedTableMenu : UnlockedMenu
    {
        public UnlockedTableMenu(uint _z) : base(BehaviourScript.get().prefabMenuItemUnlock, _z, 718, 551) 
        {
            type = GamePropertyType.TABLES;
            positioningTable();
        }
        
        private void positioningTable()
        {
            IGuiTransform tfWnd = trnsfrm.FindGui("img");
            tfWnd.guiTexture.sizes = MyVector2.set(541, 312, CoordSpace.CS_SCREEN);
            // Runs after the base constructor has set ratio, rx and ry.
            tfWnd.guiTexture.scaleRect(ratio);
            
            MyVector2 pos = new MyVector2();
            pos.Set(0 * rx, -10 * ry);
            tfWnd.localPosition = pos;
        }
        
        /// <summary>
        /// The base ignores _texShop; this override shows it in the picture.
        /// </summary>
        public override void setWndParams(string _titleText, Texture _texShop, UnlockedMenuType _menuType, GamePrice _price, int _propId) 
        {
            base.setWndParams(_titleText, _texShop, _menuType, _price, _propId);
            IGuiTransform tfWnd = trnsfrm.FindGui("img");
            
            tfWnd.guiTexture.texture = _texShop;
        }
    }


}
