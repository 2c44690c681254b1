/*
 * Two confirmation dialogs, for leaving a game and quitting it. Each passes SaleLocalize texts for
 * its action button, Cancel, a title and a description to SimpleWnd.
 */
using Bill.Game;
using Bill.Ui;
using Framework;
using Shared;
using UnityEngine;

namespace GuiView
{
	public class LeaveGameWnd : SimpleWnd
	{
		public LeaveGameWnd( uint _z ) :
			base( _z, SaleLocalize.GetText( "ButLeave" ), SaleLocalize.GetText( "ButCancel" ), SaleLocalize.GetText( "LeaveGameTitle" ), SaleLocalize.GetText( "LeaveGameDesc" ) )
		{
		}
		
		

	}
}


namespace GuiView
{
	public class QuitGameWnd : SimpleWnd
	{
		public QuitGameWnd( uint _z ) :
			base( _z, SaleLocalize.GetText( "ButQuit" ), SaleLocalize.GetText( "ButCancel" ), SaleLocalize.GetText( "QuitGameTitle" ), SaleLocalize.GetText( "QuitGameDesc" ) )
		{
		}
		
		

	}
}
