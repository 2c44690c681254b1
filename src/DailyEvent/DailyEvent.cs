/*
 * Builds the daily reward window from the prefabDailyEventMenu prefab and lays out its children in
 * code. Every offset is written in reference units and multiplied by the game ratio. The panel is
 * centred, and five day columns are placed 170 units apart, each with an icon, a day label, an
 * amount and a cash icon.
 */
using UnityEngine;
using Bill.Game;
using Framework;
using Shared;
using Bill.Ui;
using Framework.MMC;
using Framework.Tweener;
using Framework.Tweener;
using GuiView;

namespace DailyEvent
{
	public class DailyEventScript
	{
		public DailyEventScript()
		{

		}
	}
	
	public class DailyEventWnd: Window
	{
		
		
		/// <summary>
		/// Layout runs before the window is moved to the viewport centre (0.5, 0.5), so all child
		/// offsets are relative to the middle of the screen.
		/// </summary>
		public DailyEventWnd( uint _z) :
		base( BehaviourScript.get().prefabDailyEventMenu, 0, _z )
		{
			positioning();
			trnsfrm.localPosition	= MyVector2.set( 0.5f, 0.5f );
		}
		
		/// <summary>
		/// Each child is found by name with FindGui, so a renamed prefab child breaks this method.
		/// </summary>
		private void positioning()
		{
			float ratio = WndSizes.getGameRatio();
			
			const float b = 210;
			
			IGuiTransform _guiItem = trnsfrm.FindGui( "menu_back" );
			// The background is 900 by 420 reference units, centred on the window; b is half its
			// height.
			Rect rct = new Rect( -450, -b, 900, b*2 );
			UsefulFunc.scaleRect2( ref rct, ratio );
			Slice7Scale.placeItemBack( _guiItem, ref rct, "menu" );

			_guiItem = trnsfrm.FindGui( "but_accept" );
			UsefulFunc.scaleRect( _guiItem.guiTexture, ratio );
			_guiItem.localPosition = MyVector2.set( 150 * ratio, (-b + 52) * ratio, CoordSpace.CS_SCREEN);
			_guiItem = trnsfrm.FindGui( "tfAccept" );
			_guiItem.guiText.material.color = new Color(0,0,0);
			_guiItem.guiText.fontSize = (int)(40.0f * ratio);
			_guiItem.localPosition = MyVector2.set( 150 * ratio, (-b + 44) * ratio, CoordSpace.CS_SCREEN);
			_guiItem.guiText.text = "TAKE";

			_guiItem = trnsfrm.FindGui( "tfTitle" );
			_guiItem.localPosition = MyVector2.set( 0, (b  - 32) * ratio, CoordSpace.CS_SCREEN);
			_guiItem.guiText.fontSize = (int)( ratio*60.0f );
			_guiItem.guiText.text = "DAILY REWARD";

			// Column centres are (-340 + (i-1)*170)*ratio. With ratio 1, i=1 gives -340, i=3 gives
			// 0 and i=5 gives 340, so the row is symmetric.
			for (int i = 1; i <= 5; i++)
			{
				_guiItem = trnsfrm.FindGui( "icon"+i.ToString() );
				UsefulFunc.scaleRect( _guiItem.guiTexture, ratio * 0.6f  );
				_guiItem.localPosition = MyVector2.set( (-340 + (i-1)  *  170) * ratio, -5 * ratio, CoordSpace.CS_SCREEN);
				_guiItem = trnsfrm.FindGui( "tfDay"+i.ToString() );
				_guiItem.localPosition = MyVector2.set( (-340 + (i-1)  *  170) * ratio, (100) * ratio, CoordSpace.CS_SCREEN);
				_guiItem.guiText.fontSize = (int)(ratio*45.0f);
				_guiItem.guiText.material.color = new Color(0.9f,0.9f,0.9f);				
				_guiItem.guiText.text = "Day "+i.ToString();
				_guiItem = trnsfrm.FindGui( "tfCash"+i.ToString() );
				_guiItem.localPosition = MyVector2.set( (-340 + (i-1)  *  170) * ratio, (-60) * ratio, CoordSpace.CS_SCREEN);
				_guiItem.guiText.fontSize = (int)(ratio*40.0f);
				_guiItem.guiText.material.color = new Color(0.9f,0.9f,0.9f);
				_guiItem.guiText.text = "2";
				// The amount text is given before it is measured, because its rendered half-width
				// sets where the icon goes.
				float textWidth = _guiItem.guiText.GetScreenRect().width / 2.0f;

				_guiItem = trnsfrm.FindGui( "cash_ico"+i.ToString() );
				UsefulFunc.scaleRect( _guiItem.guiTexture, ratio*1.5f );
				// The icon sits 15 units left of the column centre, then moves further left by
				// half the text width. For example, with ratio 1, i=2 and a 20 px wide text, x =
				// -185 - 10 = -195.
				_guiItem.localPosition = MyVector2.set( (-355 + (i-1) * 170) * ratio - textWidth, (-75) * ratio, CoordSpace.CS_SCREEN);
			}

		}
		
	}
}
