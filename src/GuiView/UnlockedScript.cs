using Bill.Game;
using UnityEngine;
using System;
using Framework;

namespace GuiView
{
	public delegate void LobbyMenuCallback();
	
	public class UnlockedMenuDesc : ILobbyMenuDesc
	{
		private LobbyMenuCallback    callFunc;
		private IWndTransform   	 wt;
		private GameProperty 		 prop;
		private UnlockedMenuType	 menuType;
		private GamePrice 			 price;
		
		public UnlockedMenuDesc(GameProperty _prop, UnlockedMenuType _menuType, GamePrice _price)
		{
			prop = _prop;
			menuType = _menuType;
			price = _price;
		}
		
		public override void showMenu3(LobbyMenuCallback _callFunc)
		{
			callFunc = _callFunc;
			
			UnlockedMenu t = null;
			
			if(prop.getType() == GamePropertyType.BALLS){
				wt = Window.stage.FindWnd("UnlockedBallMenu");
			}
			else if(prop.getType() == GamePropertyType.CUES){
				wt = Window.stage.FindWnd("UnlockedCueMenu");
			}
			else if(prop.getType() == GamePropertyType.TABLES){
				wt = Window.stage.FindWnd("UnlockedTableMenu");
			}
			
			// For property types other than the three checked, wt stays null and no window is
			// shown.
			if(wt != null){
				wt.hasParent = true;
				
				t = wt.window as UnlockedMenu;
				if(t != null)
					t.setWndParams(getPropNameStr(prop.getType(), prop.getName()), prop.getTexShop(), menuType, price, prop.getID());
				
				wt.addEventListener<EventButPressed>(onEventButPressed);
			}
		}
		
		private string getPropNameStr(GamePropertyType _type, string _name)
		{
			string t;
			if(_type == GamePropertyType.BALLS){
				t = ShopLocalize.GetText("balls");
			}
			else if(_type == GamePropertyType.CUES){
				t = ShopLocalize.GetText("cue");
			}
			else {
				t = ShopLocalize.GetText("table");
			}
			
			// The type word is prefixed only when the name lacks it. With "cue" as the word, "Red
			// cue" stays unchanged and "Dragon" becomes "cue Dragon".
			if(_name.IndexOf(t) != -1)
				return _name;
			return t + " " + _name;
		}
		
		private void onEventButPressed(EventButPressed _e)
		{
				if(_e.butId == 1){	//go shopOfProps
					if(menuType == UnlockedMenuType.SALE){
						// The sale price is announced before the shop opens.
						FW.dispatchCmd(CmdPropertyWithActionPriceChanged.init(prop, price));
					}
					FW.dispatchCmd(CmdShopOfPropsOpen.init(prop.getType(), prop.getID()));
				}
				
				// The callback runs for any button. In LobbyMenusShow it calls destroy on this
				// object and shows the next menu.
				callFunc();
		}

		
		public override void destroy()
		{
			// This relies on showMenu3 having found a window, since wt is used without a null
			// check.
			wt.removeEventListener<EventButPressed>(onEventButPressed);
			wt = null;
			callFunc = null;
		}
	}	
	
	public class UnlockedScript
	{
		
		private LobbyMenusShow		 menusShow;
		
		public UnlockedScript(LobbyMenusShow _menusShow)
		{
			menusShow = _menusShow;
			
		}
		public void showMenus()
		{
			showNewProps(GamePropertyType.BALLS);
			showNewProps(GamePropertyType.CUES);
			showNewProps(GamePropertyType.TABLES);
			
			
		}
		
		private void createMenu(GameProperty _prop)
		{
			UnlockedMenuDesc t = new UnlockedMenuDesc(_prop, UnlockedMenuType.UNLOCK, _prop.getPrice());
			menusShow.addMenu2(t);
		}
		
		private void showNewProps(GamePropertyType _type)
		{			
			// A result of -1 means no property of this type is accessible for cash.
			int i = GameProps.getMaxPropIDAccessibleForCash(_type);
			
			if(i == -1){ return; }
			do{

				GameProperty prop = GameProps.getByID(_type, i);
				
				int rank = CmdRank.get().getLevel();

				int priceCashRank = prop.getPriceCashRank();

				// The walk downward stops at the first property of another rank. If IDs 7 and 6
				// match the rank but 5 does not, menus are queued for 7 then 6 only.
				if(priceCashRank != rank) break;
				
				createMenu(prop);
				i--;
			}
			while(i >= 0);
			
		}
	}
	
}
