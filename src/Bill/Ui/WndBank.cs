/*
 * Builds the bank screen: a scaled background, cash and gold tab buttons, and child windows for
 * the pot list and the selected-location view. Sizes are scaled for a 1024x668 layout below the
 * game top bar, using the smaller of the two axis ratios. The bCashTabActive setter shows one
 * active and one passive tab texture at a time. A tab touch sets it from the zone ID, then redraws
 * every list item, which reads the flag from this window. Bank open and close commands attach and
 * detach the window.
 */
using UnityEngine;
using Shared;
using Framework;

using Bill.Game;

namespace Bill.Ui
{
    public class WndBank : Window
    {
        private IGuiTransform cashP;
        private IGuiTransform cashA;
        private IGuiTransform goldP;
        private IGuiTransform goldA;
		
		private float TopBarHeight {
			get {
				return GuiView.WndSizes.getGameTopBarHeight();
			}
		}

        public float ratio;
		public float ratioX;
		public float ratioY;

        public WndBank(int _flags, uint _zOrder) :
            base(BillCamera.@get().prefabBank, _flags, _zOrder)
        {
            // On a 2048x1436 screen with a 100-pixel top bar, both ratios are 2, so ratio is 2.
            ratioX = Screen.width / 1024f;
            ratioY = (Screen.height - TopBarHeight) / 668f;
			ratio = Mathf.Min(ratioX, ratioY);
			
            MyVector2 v = new MyVector2();

            float sw = Screen.width;
            float sh = Screen.height;
			
            IGuiTransform t0 = trnsfrm.FindGui("back_cell_bank");
            t0.guiTexture.sizes = MyVector2.@set(1.05f, 1.05f, CoordSpace.CS_VIEWPORT);
            t0.localPosition = MyVector2.@set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);
				
			// a is the larger of the two scale factors against 1024x768; at exactly 1024x768 it is
			// 1 and the first argument is 128.
			float a = Mathf.Max(sw / 1024f, sh / 768f);
            t0.guiTexture.setURange(sw / (8 * a), 1, 0, 0, 0);

            cashP = trnsfrm.FindGui("cash_passive");
            Shared.UsefulFunc.scaleRect(cashP.guiTexture, ratio);

            // All four tab textures share this point, so exactly one cash and one gold texture can
            // be shown in the same place.
            v.Set(0.5f, (650 * ratioY)/Screen.height, CoordSpace.CS_VIEWPORT);
            cashP.localPosition = v;

            goldP = trnsfrm.FindGui("gold_passive");
            Shared.UsefulFunc.scaleRect(goldP.guiTexture, ratio);
            goldP.localPosition = v;

            cashA = trnsfrm.FindGui("cash_active");
            Shared.UsefulFunc.scaleRect(cashA.guiTexture, ratio);
            cashA.localPosition = v;

            goldA = trnsfrm.FindGui("gold_active");
            Shared.UsefulFunc.scaleRect(goldA.guiTexture, ratio);
            goldA.localPosition = v;

            // Must come after all four tab fields are assigned, because the setter enables their
            // textures.
            bCashTabActive = true;
            (addTouchZoneGuiTexture(cashP.guiTexture, true) as ITouchDispatcher).addTouchListener<CmdTouchWndBegins>(onTabBtntouched);
            (addTouchZoneGuiTexture(goldP.guiTexture, false) as ITouchDispatcher).addTouchListener<CmdTouchWndBegins>(onTabBtntouched);

            FW.addCmdListener<CmdBankClose>(_c => trnsfrm.hasParent = false);
            FW.addCmdListener<CmdBankOpen>(onCmdBankOpen);
        }

        public override IWindow createChild(string _childId, int _i)
        {
            switch (_childId)
            {
                // The list gets onLocationSelect so that a location chosen in it reaches the
                // LocShow child.
                case "pots": return new WndBankList(new LocationSelectCallback(onLocationSelect));
				
				case "LocShow":	return new GuiView.ScreenSelectedShow(1, 2);
					
                default: return null;
            }
        }

        private void onLocationSelect(int _loc)
        {
            IWindow wndShow = trnsfrm.FindWnd("LocShow").window;
			
            // Nothing happens when the LocShow child has no window.
            if (wndShow != null)
            {
                (wndShow as GuiView.ScreenSelectedShow).setSelectedLoc(_loc);
            }
        }
		
		private bool m_bCashTabActive;
		/// <summary>
		/// true shows cash_active and gold_passive; false shows gold_active and cash_passive.
		/// </summary>
		public bool bCashTabActive { get { return m_bCashTabActive; } 
		private set {
			m_bCashTabActive = value;
			cashA.guiTexture.enabled = bCashTabActive;
			cashP.guiTexture.enabled = !bCashTabActive;
			goldA.guiTexture.enabled = !bCashTabActive;
			goldP.guiTexture.enabled = bCashTabActive;
		}}
		
		private void onTabBtntouched(CmdTouchWndBegins _tch)
		{
			// The zone IDs were registered as true for the cash tab and false for the gold tab, so
			// the cast yields the new tab.
			bCashTabActive = (bool)_tch.zoneID;
			(trnsfrm.FindWnd("pots").window as IWndList).forEachItem(_item => (_item.window as WndBankItem).onUpdateButtonState(bCashTabActive));	
		}
		
		private void onCmdBankOpen(CmdBankOpen _cmd)
		{
			trnsfrm.hasParent = true;
		}

        public delegate void LocationSelectCallback(int _loc);
    }	
}
