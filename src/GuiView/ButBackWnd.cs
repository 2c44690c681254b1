/*
 * Decides what the on-screen back button and the Android hardware back key do. ButBackScript keeps
 * a list of named sub-states in sub, fed by shop, bank and game-state commands. getTopWnd picks
 * the one to act on: closing the bank or shop, asking before leaving a PvP game or a shop sale,
 * stepping back from game to lobby or from lobby or top to start, or asking to quit. addSub and
 * removeSub also show the back button while any entry other than "appQuit" is present. The windows
 * it looks up must already exist when the constructor runs.
 */
using System.Collections.Generic;
using Framework;
using UnityEngine;
using Framework.MMC;
using Bill.Ui;
using MelviNix;
using Bill.Game;
using Game;
namespace GuiView
{

	public class ButBackScript
	{
		/// <summary>
		/// True while a discounted property is on offer. Leaving the shop then needs a
		/// confirmation.
		/// </summary>
		private bool bSale = false;
		/// <summary>
		/// True while the leave-sale confirmation is shown. A second back press then closes the
		/// shop without asking again.
		/// </summary>
		private bool bAcceptLeaveVis = false;

		private IWndTransform tMenuLeaveSale;
		private IWndTransform tMenuLeavePvp;
		private IWndTransform tMenuQuitApp;
		private IWndTransform tButBack;
		
		/// <summary>
		/// Entries are unique, because addSub skips names already present. Order matters only for
		/// getTopWnd's fallback.
		/// </summary>
		private List<string> sub = new List<string>();
		
		
		public ButBackScript()
		{
			FW.addCmdListener<CmdShopOfPropsOpen>( onCmdShopOfPropsOpen );
			FW.addCmdListener<CmdBankOpen>( onCmdShopOfCurrencyOpen );
			FW.addCmdListener<CmdPropertyWithActionPriceChanged>( onCmdPropertyWithActionPriceChanged );
			FW.addCmdListener<CmdPropertyBuyed>( onCmdPropertyBuyed );
			// When the game mode ends, an open PvP leave prompt is hidden and dropped, so it
			// cannot stay open over the next screen.
			FW.addCmdListener<CmdGameModeEndNot>( (_c) => { if ( hasWnd( "pvpLeave" ) ) { tMenuLeavePvp.hasParent = false; removeSub( "pvpLeave" ); } } );
			FW.addCmdListener<CmdQGameStateSet>( onCmdQGameStateSet );
			
			tButBack = Window.stage.FindWnd( "ButBackWnd" );
			
			// A touch on the button and the hardware back key (below) both go to onBackBut, so
			// they behave the same.
			tButBack.window.addTouchZoneGuiTexture( tButBack.FindGui( "but_back_start" ).guiTexture, null ).addTouchListener<CmdTouchWndBegins>( onBackBut );
			
			FW.addCmdListener<CmdInputAndroidHardButtonDown>( onCmdInputAndroidHardButtonDown );
			
			tMenuLeaveSale = Window.stage.FindWnd( "MenuLeaveSale" );
			tMenuLeaveSale.addEventListener<EventButPressed>( onLeaveSaleButPressed );
			
			tMenuLeavePvp = Bill.Ui.WndGame.get().FindWnd( "MenuLeavePvp" );
			tMenuLeavePvp.addEventListener<EventButPressed>( onLeavePvpButPressed );
			
			
			tMenuQuitApp = Window.stage.FindWnd( "MenuQuitApp" );
			tMenuQuitApp.addEventListener<EventButPressed>( onQuitAppButPressed );
		}
		
		void onCmdInputAndroidHardButtonDown( CmdInputAndroidHardButtonDown _cmd )
		{
			if ( _cmd.getButID() == CmdInputAndroidHardButtonDown.BUTTON_ID.BACK_BUTTON )
			{
				onBackBut(null);
			}
		}
		
		private void onCmdPropertyWithActionPriceChanged( CmdPropertyWithActionPriceChanged _cmd )
		{
			bSale = _cmd.getPropertyWithActionPrice() != null;
		}
		
		private void onCmdPropertyBuyed( CmdPropertyBuyed _cmd )
		{
			bSale = false;
		}
		
		/// <summary>
		/// "game" is added only when a rank exists and its level is not 0, so at level 0 the game
		/// screen has no back entry. Going back to the lobby removes "game", and going to start
		/// clears "lobby" and "top".
		/// </summary>
		private void onCmdQGameStateSet( CmdQGameStateSet _cmd )
		{
			int level = 0;
			if ( CmdSingleton<CmdRank>.get() != null )
				level = CmdSingleton<CmdRank>.get().getLevel();
			
			if ( _cmd.getState() == GameState.GAME_SCR && level != 0 )
			{
				addSub("game");
			}
			
			if ( _cmd.getState() == GameState.LOBBY_SCR )
			{
				addSub("lobby");
			}
			
			if ( _cmd.getState() == GameState.TOP_SCR )
			{
				addSub("top");
			}
			
			if ( _cmd.getState() == GameState.LOBBY_SCR && hasWnd("game") )
			{
				removeSub("game");
			}
			
			if ( _cmd.getState() == GameState.START_SCR )
			{
				if ( hasWnd("lobby") ) removeSub("lobby");
				if ( hasWnd("top") ) removeSub("top");
			}
		}
		
		private void onCmdShopOfPropsOpen( CmdShopOfPropsOpen _cmd )
		{
			addSub("shop");
		}
		
		private void onCmdShopOfCurrencyOpen( CmdBankOpen _cmd )
		{
			addSub("bank");
		}
		
		/// <summary>
		/// With nothing recorded, back opens the quit prompt. Pressing back again while it is on
		/// top closes it.
		/// </summary>
		private void onBackBut( CmdTouchWndBegins _tch )
		{
			if ( sub.Count == 0 )
			{
				tMenuQuitApp.hasParent = true;
				addSub( "appQuit" );
				return;
			}
			
			string lastWnd = getTopWnd();
			
			if ( lastWnd == "appQuit" )
			{
				tMenuQuitApp.hasParent = false;
				removeSub( "appQuit" );
				return;
			}
			
			if ( lastWnd == "bank" )
			{
				FW.dispatchCmd( CmdBankClose.init() );
				removeSub( "bank" );
				return;
			}
			
			if ( lastWnd == "shop" )
			{
				// With a sale active, the first press shows the leave-sale menu and the second
				// closes the shop.
				if ( bSale )
				{
					if ( bAcceptLeaveVis )
					{
						FW.dispatchCmd( CmdShopOfPropsClose.init() );
						tMenuLeaveSale.hasParent = false;
						bAcceptLeaveVis = false;
						removeSub( "shop" );
						return;
						
					}
					
					tMenuLeaveSale.hasParent = true;
					bAcceptLeaveVis = true;
					return;
				}
				FW.dispatchCmd( CmdShopOfPropsClose.init() );
				removeSub( "shop" );
				return;
				
			}
			if ( lastWnd == "pvpLeave" )
			{
				tMenuLeavePvp.hasParent = false;
				removeSub( "pvpLeave" );
				return;
			}
			if ( lastWnd == "game" )
			{
				// In a started viewer game, back asks before leaving. Otherwise it goes straight
				// to the lobby, and the LOBBY_SCR handler then removes "game".
				if ( MpStarted.isVwrGameStarted() )
				{
					tMenuLeavePvp.hasParent = true;
					addSub("pvpLeave");
					return;
				}
				FW.dispatchCmd( CmdQGameStateSet.init( GameState.LOBBY_SCR ) );
				return;
			}
			if ( lastWnd == "lobby" )
			{
				FW.dispatchCmd( CmdQGameStateSet.init( GameState.START_SCR ) );
				return;
			}
			if ( lastWnd == "top" )
			{
				FW.dispatchCmd( CmdQGameStateSet.init( GameState.START_SCR ) );
				return;
			}
		}
		
		/// <summary>
		/// Only button id 1 closes the shop. Any other button just clears the flag, so the next
		/// back press shows the menu again.
		/// </summary>
		private void onLeaveSaleButPressed( EventButPressed _e )
		{
			bAcceptLeaveVis = false;
			
			if ( _e.butId == 1 )
			{
				removeSub("shop");
				FW.dispatchCmd( CmdShopOfPropsClose.init() );
				
				
				return;
			}
		}
		
		private void onLeavePvpButPressed( EventButPressed _e )
		{
			
			removeSub( "pvpLeave" );
			
			if ( _e.butId == 1 )
			{
				FW.dispatchCmd( CmdQGameStateSet.init ( GameState.LOBBY_SCR ) );
				return;
			}	
		}
		
		//ручное управление дочерними окнами
		private void removeSub( string _item )
		{
			sub.Remove( _item );
			
			int count = sub.Count;
			if ( hasWnd( "appQuit" ) )
				count--;
			
			if ( count == 0 )
			{
				//скрыть окно
				showBackBut( false );
			}
		}
		/// <summary>
		/// Count is taken before adding. Example: sub is empty and "shop" is added, so count 0
		/// shows the button. Adding "appQuit" to an empty list gives count -1, so the quit prompt
		/// does not show it.
		/// </summary>
		private void addSub( string _sub )
		{
			int count = sub.Count;
			if ( hasWnd( "appQuit" ) || _sub == "appQuit" )
				count--;
			
			if ( count == 0 )
			{
				showBackBut( true );
			}
			if ( hasWnd( _sub ) )
				return;
			sub.Add( _sub );
		}
		
		private bool hasWnd( string _str )
		{
			return sub.Contains( _str );
		}
		
		/// <summary>
		/// Fixed priority: bank, then shop, then pvpLeave, then game, and then the last added
		/// entry. The list must not be empty, which onBackBut checks first.
		/// </summary>
		private string getTopWnd()
		{
			if ( sub.Contains( "bank") )
				return "bank";
			if ( sub.Contains( "shop") ) 
				return "shop";
			if ( sub.Contains( "pvpLeave") )
				return "pvpLeave";
			if ( sub.Contains( "game") )
				return "game";
			return sub[sub.Count - 1];
		}
		
		private void showBackBut( bool _b )
		{
			tButBack.hasParent = _b;
		}
		
		/// <summary>
		/// The entry is removed before the choice is checked, so cancelling also clears it. Button
		/// id 1 quits the application.
		/// </summary>
		private void onQuitAppButPressed( EventButPressed _e )
		{
			
			removeSub( "appQuit" );
			
			if ( _e.butId == 1 )
			{
				Application.Quit();
			}	
		}
	}
	
	public class ButBackWnd : Window
	{
		
		public ButBackWnd( uint _z ) :
			base( 1,  _z )
		{
			positioning();
		}
		
		/// <summary>
		/// The button is 91 by 55 reference units scaled by the top-bar ratio. Its left edge is 15
		/// units from the screen's left, and its centre is 42 units below Screen.height.
		/// </summary>
		private void positioning()
		{
			IGuiTransform _guiItem = trnsfrm.FindGui( "but_back_start" );
			float hgh = Screen.height;
			float wdth = 91;
			float hght = 55;
			
			float ratio = WndSizes.getGameTopBarRatio();

			_guiItem.guiTexture.sizes = MyVector2.set( wdth * ratio, hght * ratio, CoordSpace.CS_SCREEN );
			
			_guiItem.localPosition = MyVector2.set( 15.0f * ratio + _guiItem.guiTexture.sizes.x / 2.0f, hgh * 1 - 42 * ratio , CoordSpace.CS_SCREEN );
			
		}
	}
}
