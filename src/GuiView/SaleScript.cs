using Bill.Game;
using UnityEngine;
using System;
using System.Collections.Generic;
using Shared;
using Framework;

namespace GuiView
{
	public class LeaveSaleWnd : SimpleWnd
	{
		public LeaveSaleWnd(uint _z) : base(_z,
		                                    SaleLocalize.GetText("ButLeave"),
		                                    SaleLocalize.GetText("ButCancel"),
		                                    SaleLocalize.GetText("LeaveSaleTitle"),
		                                    SaleLocalize.GetText("LeaveSaleDesc"))
		{
			
		}
	}
	
	public class SaleScript
	{
		private LobbyMenusShow		menusShow;
		private GameProperty		currProp;
		private GamePrice			salePrice;
		
		/// <summary>
		/// The generator is seeded from Util.getNowStamp.
		/// </summary>
		private System.Random		rand = new System.Random(Util.getNowStamp());
		
		private GameState 			prevState = GameState.START_SCR;
		/// <summary>
		/// -1 means no skip count has been drawn yet.
		/// </summary>
		private int 				numSkipp = -1;
		
		public SaleScript(LobbyMenusShow _menusShow)
		{
			menusShow = _menusShow;
			
			FW.addCmdListener<CmdRank>(onCmdRank);
		}

		private void onCmdRank(CmdRank _cmd)
        {
			// Level 2 or above qualifies, and so does level 1 with a positive getLevelSec. The
			// rank listener removes itself, so the other listeners are added only once.
			if (_cmd.getLevel() >= 2 || (_cmd.getLevel() == 1 && _cmd.getLevelSec() > 0))
			{
				FW.addCmdListener<CmdQGameStateSet>(onCmdQGameStateSet);
				FW.addCmdListener<CmdShopOfPropsClose>(onCmdShopOfPropsClose);
				FW.removeCmdListener<CmdRank>(onCmdRank);
			}
        }

		
		private void onCmdQGameStateSet(CmdQGameStateSet _cmd)
		{
			// Only a GAME_SCR to LOBBY_SCR transition counts. prevState is updated on every state
			// change below.
			if(_cmd.getState() == GameState.LOBBY_SCR && prevState == GameState.GAME_SCR) {
				// The draw is 1 to 4. Drawing 1 gives 1→0 on the first return and the sale on the
				// second, so a sale comes on the 2nd to 5th return.
				if(numSkipp == -1)
	            	numSkipp = rand.Next(4) + 1;
				
				if(numSkipp == 0)
				{
					if(findSaleProp()){
						startSale();
					}
					// The count resets even when no property qualified, so a new skip count is
					// drawn next time.
					numSkipp = -1;
				}
				else
				{
					numSkipp--;
				}
			}
			prevState = _cmd.getState();
		}

		private void onCmdShopOfPropsClose(CmdShopOfPropsClose _cmd)
		{
			FW.dispatchCmd(CmdPropertyWithActionPriceChanged.initNoAction());
		}
		
		private void startSale()
		{
			UnlockedMenuDesc t = new UnlockedMenuDesc(currProp, UnlockedMenuType.SALE, salePrice);
			menusShow.addMenu2(t);
		}
		
		private bool findSaleProp()
		{
			List<GameProperty> propsForSale = new List<GameProperty>();
			addProps4Sale(propsForSale, GamePropertyType.BALLS);
			addProps4Sale(propsForSale, GamePropertyType.CUES);
			addProps4Sale(propsForSale, GamePropertyType.TABLES);
			
			if(propsForSale.Count == 0) return false;
			
			currProp = propsForSale[rand.Next(propsForSale.Count)]; 
			
			// The sale price is half the price, truncated: 999 becomes 499, in the same currency.
			salePrice = new GamePrice((int)(currProp.getPrice().getValue() / 2.0f), currProp.getPrice().getCurrency());
			
			return true;
			
		}
		
		private void addProps4Sale(List<GameProperty> _props, GamePropertyType _type)
		{
			int num = GameProps.getCountByType(_type);
			for(int i = 0; i < num; i++)
			{
				GameProperty prop = GameProps.getByID(_type, i);
				if(prop.getIsOwned()) continue;
				
				GamePrice price = prop.getPrice();
				long balValue = BillingGame.get().getBalance(price.getCurrency());
				// A property is kept only when the balance is below half its price. With price
				// 1000, a balance of 400 gives 800 < 1000 and is kept. A balance of 500 is
				// skipped.
				if(balValue * 2 >= price.getValue()) continue;
				_props.Add(prop);
			}
		}
	}
}
