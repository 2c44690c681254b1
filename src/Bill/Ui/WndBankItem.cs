/*
 * Draws one pot of the bank list and forwards touches on it to a purchase. The constructor scales
 * each part by the grandparent WndBank's ratio and places it in viewport units, converting design
 * pixels via rx and ry. onRedraw fills in amount, localized price, title, free-amount badge, best
 * badge, icon and item texture. All of these come from the bank pot at this item's index, on the
 * tab that WndBank currently marks as active. Touches swap the buy button between its up and down
 * textures, and a SELECTED state starts the purchase of that pot.
 */
using UnityEngine;

using Shared;
using Framework;

using Bill.Game;


namespace Bill.Ui
{
    public class WndBankItem : Window, IRedrawableListItem, ITouchableListItem
    {
        private IGuiTransform tf1;
        private IGuiTransform tf2;
        private IGuiTransform ico1;
        private IGuiTransform ico2;

        private IGuiTransform btnBuy;
        private IGuiTransform btnBuyDown;
		
		private IGuiTransform tfFree;
		private IGuiTransform free;
        private IGuiTransform best;

        private IGuiTransform tfTitle;
		
		private float rx;

        public WndBankItem() :
            base(BillCamera.@get().prefabBankItem, 4, 0)
        {
            MyVector2 v = new MyVector2();

            // Requires parent.parent to be a WndBank by the time this constructor body runs, or
            // the cast fails.
            float ratio = ((WndBank)parent.parent).ratio;

            // Converts scaled design pixels to viewport fractions: with ratio 2 on a 2048-wide
            // screen, rx is 1/1024, so 6 pixels become about 0.0059.
            rx = ratio / Screen.width; float ry = ratio / Screen.height;
			
            var t = trnsfrm.FindGui("item_back");
            Shared.UsefulFunc.scaleRect(t.guiTexture, ratio);

            // Offsets are measured from y0 (-240), so the back and item textures sit at -180
            // design pixels.
            v.Set(0, (y0 + 60) * ry);
            t.localPosition = v;

            t = trnsfrm.FindGui("item");
            Shared.UsefulFunc.scaleRect(t.guiTexture, ratio);

            v.Set((6) * rx, (y0 + 60) * ry);
            t.localPosition = v;

            btnBuy = trnsfrm.FindGui("btn_buy_up");
            Shared.UsefulFunc.scaleRect(btnBuy.guiTexture, ratio);

            v.Set(0.5f * ItemWidthPxl * rx, (y0 + 65) * ry);
            btnBuy.localPosition = v;

            btnBuyDown = trnsfrm.FindGui("btn_buy_down");
            Shared.UsefulFunc.scaleRect(btnBuyDown.guiTexture, ratio);
            btnBuyDown.localPosition = btnBuy.localPosition;

            tf1 = trnsfrm.FindGui("tfCurrAmount");
            tf1.guiText.fontSize = (int)(40 * ratio);
            v.Set(0.5f * ItemWidthPxl * rx, (y0 + 65) * ry);
            tf1.localPosition = v;

            tf2 = trnsfrm.FindGui("tfPrice");
            tf2.guiText.fontSize = (int)(40 * ratio);
            v.Set(0.5f * ItemWidthPxl * rx, (y0 + 0)* ry);
            tf2.localPosition = v;

            ico1 = trnsfrm.FindGui("cash");
            Shared.UsefulFunc.scaleRect(ico1.guiTexture, ratio);

            ico1.localPosition = MyVector2.@set(0, (y0 + 80) *ry);

            ico2 = trnsfrm.FindGui("gold");
            Shared.UsefulFunc.scaleRect(ico2.guiTexture, ratio);

            ico2.localPosition = MyVector2.@set(0, (y0 + 80) * ry);

            tfFree = trnsfrm.FindGui("freeTf");
            tfFree.guiText.fontSize = (int)(26 * ratio);
            v.Set(214 * rx, 77 * ry);
            tfFree.localPosition = v;
			// Placeholder only; onRedraw replaces this text with the pot's real free amount.
			tfFree.guiText.text = "YOU GET\n15 FREE";
			
			free = trnsfrm.FindGui("free");
			Shared.UsefulFunc.scaleRect(free.guiTexture, ratio);
			free.localPosition = MyVector2.@set(214 * rx, 85 * ry);
			
            best = trnsfrm.FindGui("best");
            Shared.UsefulFunc.scaleRect(best.guiTexture, ratio);
            best.localPosition = MyVector2.@set(50 * rx, -56 * ry);

            tfTitle = trnsfrm.FindGui("tfTitle");
            tfTitle.guiText.fontSize = (int)(40 * ratio);
            v.Set(0.5f * ItemWidthPxl * rx, (192) * ry);
            tfTitle.localPosition = v;

            // At this point t is the item texture, so touches on the item are reported with zone
            // ID 666.
            addTouchZoneGuiTexture(t.guiTexture, 666, true);
        }

        private float ItemWidthPxl { get { return 277; } }

        private float ItemHeightPxl { get { return 389; } }

        private float y0 { get { return -240; } }

        public void onRedraw()
        {
            // The second argument to getPot is true on the gold tab, so index and tab together
            // pick the pot.
            tf1.guiText.text = (Shared.UsefulFunc.toCashString(Bank.@get().getPot(trnsfrm.index, !bCashTabActive).getAmount().ToString()));

            string s = Bank.@get().getPot(trnsfrm.index, !bCashTabActive).getID();
			
            PurchasableItem itm = Gameplus.getBilling().getPurchasableItemById(s);

            string localizedPrice = itm.localizedPriceString;
            // When the billing item has no localized price, "----" is shown instead.
            tf2.guiText.text = localizedPrice == null ? "----" : localizedPrice;

            // The key is c or g followed by the 1-based index; for example, the first cash pot
            // reads "c1".
            tfTitle.guiText.text = GuiView.BankLocalize.GetText((bCashTabActive ? "c" : "g") + (trnsfrm.index + 1).ToString());

            int freeAmount = Bank.@get().getPot(trnsfrm.index, !bCashTabActive).getFreeAmount();
			// The free badge and its text are hidden when the pot's free amount is zero.
			free.guiTexture.enabled = freeAmount != 0;	
			tfFree.guiText.enabled =  freeAmount != 0;
			
			tfFree.guiText.text = "YOU GET\n" + Shared.UsefulFunc.toCashString(freeAmount.ToString()) + "\nFREE";

            // Only items at indices 1 and 5 show a badge: index 1 uses best2 and index 5 uses
            // best.
            best.guiTexture.enabled = trnsfrm.index == 1 || trnsfrm.index == 5;
            if (best.guiTexture.enabled)
            {
                best.guiTexture.texture = Resources.Load("materials/bank/" + (trnsfrm.index == 1 ? "best2" : "best")) as Texture;
            }

            ico1.guiTexture.enabled = bCashTabActive;
            ico2.guiTexture.enabled = !bCashTabActive;

            // The rendered width of the amount text is used to place the active icon to its left.
            Rect tmp = tf1.guiText.GetScreenRect();
            if (bCashTabActive)
            {
                // The icon's x is half the item width minus 5 design pixels, less half the text's
                // width as a screen fraction; its y is passed as NaN.
                ico1.localPosition = MyVector2.@set((((0.5f * ItemWidthPxl)-5) * rx) - ((tmp.width / Screen.width) * 0.5f), float.NaN);
            }
            else
            {
                ico2.localPosition = MyVector2.@set(((0.5f * ItemWidthPxl) -5)* rx - (tmp.width / Screen.width) * 0.5f, float.NaN);
            }

            // Each redraw returns the buy button to its up texture.
            btnBuy.guiTexture.enabled = true;
            btnBuyDown.guiTexture.enabled = false;
			
            // Loads the item picture by tab and 1-based index, such as materials/bank/cash3 for
            // index 2 on the cash tab.
            trnsfrm.FindGui("item").guiTexture.texture = Resources.Load("materials/bank/" + (bCashTabActive ? "cash" :  "gold") + (trnsfrm.index + 1).ToString()) as Texture;
        }

        public void onUpdateButtonState(bool _bCashTabActive)
        {
            onRedraw();
        }

        public void onTouchEvent(ListItemState _state, object _tchZoneID)
        {			
			// The down texture is shown only while the state is PRESSED.
			btnBuy.guiTexture.enabled = ListItemState.PRESSED != _state;
			btnBuyDown.guiTexture.enabled = ListItemState.PRESSED == _state;

			if (_state == ListItemState.SELECTED)
			{
                BillingGame.@get().initiatePurchase(Bank.@get().getPot(trnsfrm.index, !bCashTabActive));
			}
        }

        /// <summary>
        /// Read from the grandparent on every use, so a tab change is picked up on the next redraw.
        /// </summary>
        private bool bCashTabActive { get { return ((WndBank)(parent.parent)).bCashTabActive; } }
    }
}
