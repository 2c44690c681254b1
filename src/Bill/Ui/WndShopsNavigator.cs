using UnityEngine;
using Framework;

using Bill.Game;

namespace Bill.Ui
{
    /// <summary>
    /// Shop screen: a column of four tabs on the left (cues, tables, balls, gadgets) and the list of
    /// the active tab beside it.
    /// </summary>
    public class WndShopsNavigator : Window
    {
        private static readonly string[] LISTS = { "cues", "tables", "balls", "gadgets" };

        public float ratio;
        public readonly float TAB_WIDTH_PIXELS;

        private GamePropertyType activeTab = GamePropertyType.CUES;

        public WndShopsNavigator(int _flags, uint _z) :
            base(BillCamera.@get().prefabShopMenu, _flags, _z)
        {
            ratio = Screen.height / 768f;
            TAB_WIDTH_PIXELS = 150f * ratio;

            // The window sits at the top left corner; its lists hang half a screen below it.
            trnsfrm.localPosition = MyVector2.@set(0f, 1f, CoordSpace.CS_VIEWPORT);

            IGuiTransform back = trnsfrm.FindGui("back");
            back.guiTexture.sizes = MyVector2.@set(1f, 1f, CoordSpace.CS_VIEWPORT);
            back.localPosition = MyVector2.@set(0.5f, -0.5f, CoordSpace.CS_VIEWPORT);

            for (int i = 0; i < LISTS.Length; i++)
            {
                trnsfrm.FindWnd("tab", i).hasParent = true;
            }

            FW.addCmdListener<CmdShopOfPropsClose>(_c => trnsfrm.hasParent = false);
        }

        public override IWindow createChild(string _childId, int _i)
        {
            switch (_childId)
            {
                case "tab":     return new WndShopTab((GamePropertyType)_i);
                case "cues":    return new WndShopCues();
                case "tables":  return new WndShopTables();
                case "balls":   return new WndShopBalls();
                case "gadgets": return new WndShopGadgets();
                default: return null;
            }
        }

        /// <summary>
        /// NONE keeps the tab shown last; a negative list position keeps the list where it was.
        /// </summary>
        public void onActivateTab(GamePropertyType _tabID, float _listPos)
        {
            if (_tabID != GamePropertyType.NONE)
            {
                activeTab = _tabID;
            }

            for (int i = 0; i < LISTS.Length; i++)
            {
                bool bActive = i == (int)activeTab;
                trnsfrm.FindWnd(LISTS[i]).hasParent = bActive;
                (trnsfrm.FindWnd("tab", i).window as WndShopTab).setActive(bActive);
            }

            if (_listPos >= 0)
            {
                (trnsfrm.FindWnd(LISTS[(int)activeTab]).window as WndShopBase).setPos(_listPos);
            }
        }
    }

    /// <summary>
    /// A tab button of the shop; the active one is drawn bright. Tabs lie above the lists, whose
    /// touch zone covers the whole screen.
    /// </summary>
    public class WndShopTab : Window
    {
        private IGuiTransform img;

        public WndShopTab(GamePropertyType _type) :
            base(BillCamera.@get().prefabShopTabItem, 0, 1)
        {
            WndShopsNavigator nav = parent as WndShopsNavigator;
            float tabHeight = (Screen.height - GuiView.TopBarView.getHeightPxl()) / 4f;

            trnsfrm.localPosition = MyVector2.@set(nav.TAB_WIDTH_PIXELS / 2f, -GuiView.TopBarView.getHeightPxl() - (trnsfrm.index + 0.5f) * tabHeight, CoordSpace.CS_SCREEN);

            img = trnsfrm.FindGui("img");
            img.guiTexture.texture =
                _type == GamePropertyType.CUES ? BillCamera.@get().texShopTabCues :
                _type == GamePropertyType.TABLES ? BillCamera.@get().texShopTabTable :
                _type == GamePropertyType.BALLS ? BillCamera.@get().texShopTabBalls :
                BillCamera.@get().texShopTabGadgets;
            img.guiTexture.sizes = MyVector2.@set(nav.TAB_WIDTH_PIXELS, tabHeight, CoordSpace.CS_SCREEN);

            addTouchZoneGuiTexture(img.guiTexture).addTouchListener<CmdTouchWndBegins>(_tch => nav.onActivateTab(_type, -1));
        }

        public void setActive(bool _b)
        {
            float c = _b ? 1f : 0.5f;
            img.guiTexture.color = new Color(c, c, c, 1f);
        }
    }
}
