/*
 * Shop list items for cues, tables, balls and gadgets, each laid out at a design size and scaled
 * by the navigator's ratio. The base constructor builds the fixed layout once: name, new and sale
 * labels, rating stars, a price with a cash or gold icon, and a buy, select or selected mark that
 * all share one spot. The list calls onRedraw whenever it places an item at an index, which picks
 * the property from GameProps and refreshes every part. Touches on the buy and select zones only
 * dispatch commands. Subclasses add the cue parameter cells, image placement and the gadget count.
 */
using UnityEngine;
using Shared;
using Framework;

using Bill.Game;

namespace Bill.Ui
{
    /// <summary>
    /// One property in a shop list, read from GameProps at this item's list index. The buy button
    /// sends CmdPropertyBuyQ, the select button CmdPropertySelected.
    /// </summary>
    public class WndShopItemBase : Window, IRedrawableListItem, ITouchableListItem
    {
        /// <summary>
        /// These ids are registered as touch zones in the constructor and compared in onTouchEvent,
        /// so both places must use the same strings.
        /// </summary>
        private const string ZONE_BUY = "buy";
        private const string ZONE_SELECT = "select";
        /// <summary>
        /// Five stars at two rating points each cover ratings from 0 to 10.
        /// </summary>
        private const int STARS = 5;

        /// <summary>
        /// Read from the navigator; every pixel offset in these classes is a design-size value
        /// multiplied by it.
        /// </summary>
        public float ratio;
        public float locX0;
        public float locY0;
        /// <summary>
        /// Null until the first onRedraw, while onSetNewLabel, onOffer2 and onUpdateButtonState all
        /// dereference it, so they must not run before that.
        /// </summary>
        public GameProperty property;

        private IGuiTransform img;
        private IGuiTransform tfName;
        private IGuiTransform tfPrice;
        private IGuiTransform cash;
        private IGuiTransform gold;
        private IGuiTransform btnBuy;
        private IGuiTransform tfBuy;
        private IGuiTransform btnSelect;
        private IGuiTransform selected;
        private IGuiTransform labelNew;
        private IGuiTransform labelSale;
        private IGuiTransform[] stars = new IGuiTransform[STARS];
        /// <summary>
        /// True for cues, whose rows of cells take the place of the stars.
        /// </summary>
        private bool bCueParams;

        /// <summary>
        /// Offsets are measured from the item centre at design size, e.g. a 720x260 cue gives w2 =
        /// 360 and h2 = 130, so the name sits at y = 90 * ratio.
        /// </summary>
        public WndShopItemBase(UnityEngine.Object _prefab, float _wPxl, float _hPxl, bool _bCueParams) :
            base(_prefab, 4, 0)
        {
            bCueParams = _bCueParams;
            // Two levels up must be a WndShopsNavigator, or this cast throws and the item cannot
            // be built.
            ratio = ((WndShopsNavigator)parent.parent).ratio;

            float w2 = 0.5f * _wPxl, h2 = 0.5f * _hPxl;

            IGuiTransform back = trnsfrm.FindGui("back");
            // The back panel is stretched to the full design size and centred, so the item's
            // visible bounds come from it.
            back.guiTexture.sizes = MyVector2.@set(_wPxl * ratio, _hPxl * ratio, CoordSpace.CS_SCREEN);
            back.localPosition = MyVector2.@set(0f, 0f, CoordSpace.CS_SCREEN);

            img = trnsfrm.FindGui("img");

            tfName = trnsfrm.FindGui("tfName");
            tfName.guiText.fontSize = (int)(40 * ratio);
            tfName.localPosition = MyVector2.@set(0f, (h2 - 40) * ratio, CoordSpace.CS_SCREEN);

            labelNew = trnsfrm.FindGui("new");
            UsefulFunc.scaleRect(labelNew.guiTexture, ratio);
            labelNew.localPosition = MyVector2.@set((-w2 + 60) * ratio, (h2 - 40) * ratio, CoordSpace.CS_SCREEN);

            labelSale = trnsfrm.FindGui("sale");
            UsefulFunc.scaleRect(labelSale.guiTexture, ratio);
            labelSale.localPosition = MyVector2.@set((w2 - 60) * ratio, (h2 - 40) * ratio, CoordSpace.CS_SCREEN);

            for (int i = 0; i < STARS; i++)
            {
                stars[i] = trnsfrm.FindGui("star" + i);
                UsefulFunc.scaleRect(stars[i].guiTexture, ratio);
                // Stars sit 40 px apart from 40 px in from the left edge, e.g. star 4 at x = (-w2
                // + 200) * ratio, and 110 px above the bottom.
                stars[i].localPosition = MyVector2.@set((-w2 + 40 + 40 * i) * ratio, (-h2 + 110) * ratio, CoordSpace.CS_SCREEN);
            }

            tfPrice = trnsfrm.FindGui("tfPrice");
            tfPrice.guiText.fontSize = (int)(40 * ratio);
            // The price text starts to the right of the currency icon, which is placed 40 px from
            // the left edge.
            tfPrice.localPosition = MyVector2.@set((-w2 + 150) * ratio, (-h2 + 50) * ratio, CoordSpace.CS_SCREEN);

            cash = trnsfrm.FindGui("cash");
            UsefulFunc.scaleRect(cash.guiTexture, ratio);
            cash.localPosition = MyVector2.@set((-w2 + 40) * ratio, (-h2 + 55) * ratio, CoordSpace.CS_SCREEN);

            gold = trnsfrm.FindGui("gold");
            UsefulFunc.scaleRect(gold.guiTexture, ratio);
            // Cash and gold icons share one spot; onUpdateButtonState enables at most one of them.
            gold.localPosition = cash.localPosition;

            btnBuy = trnsfrm.FindGui("btn_buy");
            UsefulFunc.scaleRect(btnBuy.guiTexture, ratio);
            btnBuy.localPosition = MyVector2.@set((w2 - 120) * ratio, (-h2 + 52) * ratio, CoordSpace.CS_SCREEN);

            tfBuy = trnsfrm.FindGui("tfBuy");
            tfBuy.guiText.fontSize = (int)(40 * ratio);
            // The label sits 8 px below the button centre.
            tfBuy.localPosition = MyVector2.@set((w2 - 120) * ratio, (-h2 + 44) * ratio, CoordSpace.CS_SCREEN);
            // Localised once here; a later language change does not reach existing items.
            tfBuy.guiText.text = GuiView.LobbyLocalize.GetText("Buy");

            // Select and selected share the buy button's place; one of the three shows at a time.
            btnSelect = trnsfrm.FindGui("btn_select");
            UsefulFunc.scaleRect(btnSelect.guiTexture, ratio);
            btnSelect.localPosition = btnBuy.localPosition;

            selected = trnsfrm.FindGui("selected");
            UsefulFunc.scaleRect(selected.guiTexture, ratio);
            selected.localPosition = btnBuy.localPosition;

            // Zones are added after the textures are scaled and placed.
            addTouchZoneGuiTexture(btnBuy.guiTexture, ZONE_BUY, true);
            addTouchZoneGuiTexture(btnSelect.guiTexture, ZONE_SELECT, true);
        }

        /// <summary>
        /// Taken from the parent window's class; any parent other than the cue, table and gadget
        /// shops counts as balls.
        /// </summary>
        private GamePropertyType type
        {
            get
            {
                return parent is WndShopCues ? GamePropertyType.CUES :
                    parent is WndShopTables ? GamePropertyType.TABLES :
                    parent is WndShopGadgets ? GamePropertyType.GADGETS :
                    GamePropertyType.BALLS;
            }
        }

        /// <summary>
        /// Called by the list each time it reuses this item, so everything shown is reset from
        /// property. With 7 cues, index 9 asks GameProps for 9 % 7 = 2; a type with no items makes
        /// the modulo divide by zero.
        /// </summary>
        public virtual void onRedraw()
        {
            // The list repeats the catalogue when it holds more items than the type has.
            property = GameProps.getByID(type, trnsfrm.index % GameProps.getCountByType(type));

            // The list has just placed this item; the scale effect works from this place.
            locX0 = trnsfrm.localPosition.x;
            locY0 = trnsfrm.localPosition.y;

            // The shop image is loaded through Resources on every redraw.
            img.guiTexture.texture = property.getTexShop();
            tfName.guiText.text = property.getName();

            for (int i = 0; i < STARS; i++)
            {
                // Each star is two rating points, e.g. rating 5 gives two whole stars and a half.
                int r = property.getRating() - 2 * i;
                // Stars are hidden for cues and gadgets, but their textures are still set below.
                stars[i].guiTexture.enabled = !bCueParams && !(property is GamePropertyGadget);
                // Rating 10 fills all five stars; once r drops to zero or below, the rest stay
                // empty.
                stars[i].guiTexture.texture = r >= 2 ? BillCamera.@get().texShopStarWhole : r == 1 ? BillCamera.@get().texShopStarHalf : BillCamera.@get().texShopStarEmpty;
            }

            // Each of these three ends by calling onUpdateButtonState; passing false leaves the
            // sale mark only on the property now on sale.
            onSetNewLabel();
            onOffer2(false);
            onUpdateButtonState();
        }

        /// <summary>
        /// "New" marks an unowned item that the current rank has just made available for cash; its
        /// price turns to cash with it.
        /// </summary>
        public void onSetNewLabel()
        {
            // The label shows only while the current level equals the cash rank exactly, e.g. cash
            // rank 5 shows it at level 5 only, and never for gadgets.
            labelNew.guiTexture.enabled = !property.getIsOwned() && !(property is GamePropertyGadget)
                && property.getPriceCashRank() == CmdSingleton<CmdRank>.get().getLevel();
            onUpdateButtonState();
        }

        /// <summary>
        /// Shows or hides the sale mark; the price shown is the one the property costs now.
        /// </summary>
        public void onOffer2(bool _b)
        {
            // No sale command may exist yet, hence the null check.
            CmdPropertyWithActionPriceChanged sale = CmdPropertyWithActionPriceChanged.get();
            // Passing true shows the mark whatever the current sale is.
            labelSale.guiTexture.enabled = _b || (sale != null && sale.getPropertyWithActionPrice() == property);
            onUpdateButtonState();
        }

        /// <summary>
        /// Exactly one of buy, select and selected shows: unowned gives buy, owned but not selected
        /// gives select, selected gives selected. Gadgets never count as owned, so they always show
        /// a price and the buy button.
        /// </summary>
        public void onUpdateButtonState()
        {
            bool bOwned = property.getIsOwned() && !(property is GamePropertyGadget);
            bool bSelected = bOwned && GameProps.getSelectedByType(property.getType()) == property;

            // getPrice already applies a running sale and the switch to cash at the cash rank, so
            // the price and icon follow both.
            GamePrice price = property.getPrice();
            tfPrice.guiText.enabled = !bOwned;
            tfPrice.guiText.text = UsefulFunc.toCashString(price.getValue().ToString());
            cash.guiTexture.enabled = !bOwned && price.getCurrency() == GameCurrency.CASH;
            gold.guiTexture.enabled = !bOwned && price.getCurrency() == GameCurrency.GOLD;

            btnBuy.guiTexture.enabled = !bOwned;
            tfBuy.guiText.enabled = !bOwned;
            btnSelect.guiTexture.enabled = bOwned && !bSelected;
            selected.guiTexture.enabled = bSelected;
        }

        public void onTouchEvent(ListItemState _state, object _tchZoneID)
        {
            // Only a completed selection acts; other list states are ignored.
            if (_state != ListItemState.SELECTED) return;

            if (ZONE_BUY.Equals(_tchZoneID))
            {
                // The item changes nothing itself; its display changes only when one of its on
                // methods runs again.
                FW.dispatchCmd(CmdPropertyBuyQ.init(property));
            }
            else if (ZONE_SELECT.Equals(_tchZoneID))
            {
                // init reads the type's currently selected property as the previous one before
                // storing this one as current.
                FW.dispatchCmd(CmdPropertySelected.init(property));
            }
        }
    }

    // ==================================================================================
    /// <summary>
    /// A cue shows its help, spin and force as rows of six cells instead of stars.
    /// </summary>
    public class WndShopItemCue : WndShopItemBase
    {
        /// <summary>
        /// Six cells per parameter, so a value of 6 or more fills a row and 0 leaves it empty.
        /// </summary>
        private const int CELLS = 6;
        private static readonly string[] PARAMS = { "help", "spin", "force" };

        /// <summary>
        /// Set by ShopTipScript: the tip points at the best cue the rank allows to buy for cash.
        /// </summary>
        public static bool NeedTip = false;

        /// <summary>
        /// Indexed as [parameter, cell], one row for each name in PARAMS.
        /// </summary>
        private IGuiTransform[,] cells = new IGuiTransform[3, CELLS];
        private IGuiTransform tip;

        public WndShopItemCue()
            : base(BillCamera.@get().prefabShopCueItem, 720f, 260f, true)
        {
            // The same "img" object the base stores; here it is scaled and lifted 40 px.
            IGuiTransform img = trnsfrm.FindGui("img");
            UsefulFunc.scaleRect(img.guiTexture, ratio);
            img.localPosition = MyVector2.@set(0f, 40f * ratio, CoordSpace.CS_SCREEN);

            for (int p = 0; p < PARAMS.Length; p++)
            {
                for (int i = 0; i < CELLS; i++)
                {
                    cells[p, i] = trnsfrm.FindGui(PARAMS[p] + i);
                    UsefulFunc.scaleRect(cells[p, i].guiTexture, ratio);
                    // Groups start 140 px apart with 20 px cells, e.g. help cell 0 at x = -320,
                    // spin cell 0 at -180, force cell 5 at 60.
                    cells[p, i].localPosition = MyVector2.@set((-320 + 20 * i + 140 * p) * ratio, -30f * ratio, CoordSpace.CS_SCREEN);
                }
            }

            tip = trnsfrm.FindGui("tip");
            UsefulFunc.scaleRect(tip.guiTexture, ratio);
            tip.localPosition = MyVector2.@set(230f * ratio, 60f * ratio, CoordSpace.CS_SCREEN);
        }

        public override void onRedraw()
        {
            base.onRedraw();

            // The cue shop parent makes type CUES, so property is a cue here; any other kind would
            // make cue null.
            GamePropertyCue cue = property as GamePropertyCue;
            int[] values = { cue.getHelp(), cue.getSpin(), cue.getForce() };
            for (int p = 0; p < PARAMS.Length; p++)
            {
                for (int i = 0; i < CELLS; i++)
                {
                    // Spin 4, for example, fills cells 0 to 3 and leaves 4 and 5 empty.
                    cells[p, i].guiTexture.texture = i < values[p] ? BillCamera.@get().texShopCueRectFull : BillCamera.@get().texShopCueRectEmpty;
                }
            }

            // The tip shows on one cue only: the one whose ID equals the highest cue ID the rank
            // allows to buy for cash, and only while NeedTip is set.
            tip.guiTexture.enabled = NeedTip && property.getID() == GameProps.getMaxPropIDAccessibleForCash(GamePropertyType.CUES);
        }
    }

    // ==================================================================================
    public class WndShopItemTable : WndShopItemBase
    {
        /// <summary>
        /// A 720x520 design size with the image lifted 20 px.
        /// </summary>
        public WndShopItemTable()
            : base(BillCamera.@get().prefabShopTableItem, 720f, 520f, false)
        {
            IGuiTransform img = trnsfrm.FindGui("img");
            UsefulFunc.scaleRect(img.guiTexture, ratio);
            img.localPosition = MyVector2.@set(0f, 20f * ratio, CoordSpace.CS_SCREEN);
        }
    }

    // ==================================================================================
    /// <summary>
    /// A gadget pack: always for sale, shows how many gadgets of its kind the player holds.
    /// </summary>
    public class WndShopItemGadget : WndShopItemBase
    {
        /// <summary>
        /// Shows the owned count as text such as "x3".
        /// </summary>
        private IGuiTransform tfCount;

        public WndShopItemGadget()
            : base(BillCamera.@get().prefabShopGadgetItem, 720f, 480f, false)
        {
            IGuiTransform img = trnsfrm.FindGui("img");
            UsefulFunc.scaleRect(img.guiTexture, ratio);
            img.localPosition = MyVector2.@set(-200f * ratio, 20f * ratio, CoordSpace.CS_SCREEN);

            tfCount = trnsfrm.FindGui("tfCount");
            tfCount.guiText.fontSize = (int)(60 * ratio);
            tfCount.localPosition = MyVector2.@set(100f * ratio, 20f * ratio, CoordSpace.CS_SCREEN);
        }

        public override void onRedraw()
        {
            // The count is read after the base picks the property, so it belongs to the pack now
            // shown.
            base.onRedraw();
            onUsed();
        }

        /// <summary>
        /// The argument is not used; the count is read again from GameProps.
        /// </summary>
        public void onBuyed(GamePropertyGadget _gadget)
        {
            onUsed();
        }

        public void onUsed()
        {
            // The count is of all owned gadgets of this pack's kind, not of packs bought.
            tfCount.guiText.text = "x" + GameProps.getGadgetsCountOwned((property as GamePropertyGadget).getGadgetID()).ToString();
        }
    }
}
