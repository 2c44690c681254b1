/*
 * The game top bar root. Its visibility follows game-state, shop and game-mode commands. On mode
 * start it attaches exactly one child bar: PvpBar for PVP or friends, Bar1P1 for 1P1, and QuestBar
 * otherwise. Its children come from createChild, and the static get gives other scripts access to
 * the first instance's transform.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Bill.Ui;
using Framework.MMC;
using Framework.imageManager;
using com.renvoto.gameplus;
using Framework.Tweener;
using Bill.Game;


namespace GuiView
{
	public class WndTopBarGame : Window
	{
		private static WndTopBarGame singleton = null;
		private static Dictionary<string, int> ci;

        public WndTopBarGame(uint _z):base( 0, _z)
		{
			// Only the first instance becomes the singleton. get reads from it, so get must not be
			// called before one has been constructed.
			if(singleton == null)singleton = this;
			positioning();
			
			FW.addCmdListener<CmdQGameStateSet>( (CmdQGameStateSet _c) =>
		   		{
					trnsfrm.hasParent = _c.getState() == GameState.GAME_SCR; 
				});
			
			FW.addCmdListener<Bill.Game.CmdShopOfPropsOpen>( (CmdShopOfPropsOpen _c) =>
		   		{
					trnsfrm.hasParent = false; 
				});
			FW.addCmdListener<Bill.Game.CmdShopOfPropsClose>( (CmdShopOfPropsClose _c) =>
		   		{
					// Closing the shop restores the bar only when the stored game-state command
					// says GAME_SCR.
					if(CmdSingleton<CmdQGameStateSet>.get().getState()==GameState.GAME_SCR)
					{
					trnsfrm.hasParent = true; 
					}
				});
			
			FW.addCmdListener<CmdGameModeStartReq>( (CmdGameModeStartReq _c) =>
		   		{
					trnsfrm.hasParent = true; 
					// The three flags select exactly one bar, because QuestBar is attached only
					// when neither pvp nor p1p1 is set.
					bool pvp = _c.getMode().getID()==GameMode.ID_PVP || _c.getMode().getID()==GameMode.ID_FRIENDS;
					bool p1p1 = _c.getMode().getID()==GameMode.ID_1P1;
					
					WndTopBarGame.get().FindWnd("PvpBar", -1).hasParent = pvp;
					WndTopBarGame.get().FindWnd("Bar1P1", -1).hasParent = p1p1;
					WndTopBarGame.get().FindWnd("QuestBar", -1).hasParent = !(pvp || p1p1);
					
					if(pvp)
					{
						((WndTopBarGame.get().FindWnd("PvpBar", -1).window)as PvpTopBarWnd).updateFlagsPos();
					}

				});
			
			FW.addCmdListener<CmdGameModeEndNot>( (CmdGameModeEndNot _c) =>
		   		{
					trnsfrm.hasParent = false; 
				});
			
			
			new QuestTopBarScript();

		}
		
		public static IWndTransform get()
		{
			return singleton.trnsfrm;
		}
		
		private void positioning()
		{
			float sw = Screen.width;
			float sh = Screen.height;
			
			IGuiTransform tTopBar = trnsfrm.FindGui("top_bar_cell");
			float tmpTGameTopBarRatio = WndSizes.getGameTopBarRatio();
			tTopBar.guiTexture.sizes = MyVector2.set(sw, 114.0f*tmpTGameTopBarRatio, CoordSpace.CS_SCREEN);
			// The bar is 114 scaled pixels tall and centred 32 scaled pixels above the top edge.
			// For example, at ratio 1 and sh = 768 its y is ≈ 1.042, so part of it lies
			// off-screen.
			tTopBar.localPosition = MyVector2.set(0.5f, 1.0f+32*tmpTGameTopBarRatio/sh); // position of the transform in parent space
			tTopBar.guiTexture.setVRange(1, 0.5f, 0);
		}
		
		public override IWindow createChild(string _childId, int _i)
		{
			// Unknown ids yield null. The number passed to each constructor is its z, so the bars
			// use 10, the bubbles 30 and the timer 40.
			switch(_childId)
			{
			case "QuestBar": return new QuestTopBarWnd(10);
			case "PvpBar": return new PvpTopBarWnd(10);
			case "Bar1P1": return new TopBar1P1Wnd(10);
			case "GameTimer": return new TimerWnd(40);
			case "VwrBubble": return new SmileBubble(30, true, true);
            case "OppBubble": return new SmileBubble(30, false, true);
			default : return null;
			}
		}

	}
}
