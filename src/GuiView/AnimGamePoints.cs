/*
 * Shows text feedback when a points quest state arrives. GamePointsAnim keeps one label that it
 * hides and fades. For each event it also spawns a separate ComboAnim, which grows, fades and then
 * destroys itself. Both use pointText from BehaviourScript, and both are driven only by Tweener
 * callbacks.
 */
using Bill.Game;
using Bill.Ui;
using Framework;
using Shared;
using UnityEngine;
using Framework.Tweener;
using Framework.MMC;

namespace GuiView
{
	public class ComboAnim
	{
		IGuiText tf;
		
		/// <summary>
		/// Two tweens run at once. Size goes from 40 to 80 times the ratio over 1.1 s with
		/// ease-out, and alpha goes from 1 to 0 over 1 s. The label is destroyed when the size
		/// tween ends, so it is already invisible when removed.
		/// </summary>
		public ComboAnim( IWndTransform _pWnd, string _text )
		{
			tf = GuiTransformService.instantiate( BehaviourScript.get().pointText, _pWnd, "combo" ).guiText;
			
			tf.trnsfrm.localPosition = new MyVector2( 0.5f, 0.5f, CoordSpace.CS_VIEWPORT );
			tf.text = _text;
			Tweener.addTween( new TweenParams( 0, 1, 1.1f, Transition.Type.EASE_OUT_CUBIC, onUpdate, null, onComplete ) );
			
			Tweener.addTween( new TweenParams( 0, 1, 1, Transition.Type.LINEAR, onUpdateAlpha, null ) ); 
		}
		
		void onUpdate( float _val, object _params = null )
		{
			// At _val 0.5 with ratio 1 the font is (1.5*40) = 60.
			tf.fontSize = ( int ) ( ( 1.0f + _val ) * 40.0f * WndSizes.getGameRatio() );
		}
		
		void onComplete( object _params = null )
		{
			tf.trnsfrm.destroy(); 
		}
		
		void onUpdateAlpha( float _val, object _params = null )
		{
			float tmp = 1.0f - _val; 
			tf.material.color = new Color( 1.0f, 1.0f, 1.0f, tmp );
		}
	}
	
	public class GamePointsAnim : Window
	{
		IGuiText tf;
		PointsPocket pointsPocket;
		
		public GamePointsAnim( uint _z ) :
			base( 0,  _z )
		{
			tf = GuiTransformService.instantiate( BehaviourScript.get().pointText, trnsfrm, "combo" ).guiText;
			
			tf.trnsfrm.localPosition = new MyVector2( 0.5f, 0.5f, CoordSpace.CS_VIEWPORT );
			tf.fontSize = ( int ) ( 40.0f * WndSizes.getGameRatio() );
			tf.enabled = false;
			pointsPocket = new PointsPocket( trnsfrm );
			
			FW.addCmdListener<CmdNQuestStateChanged>( onCmdNQuestStateChanged );
		}
		
		/// <summary>
		/// Only STATE_POINTS2 is handled. getMax() packs tens as the combo level and units as plain
		/// points.
		/// </summary>
		void onCmdNQuestStateChanged( CmdNQuestStateChanged _cmd )
		{
			if ( _cmd.getState() != Rules.QuestInfoType.STATE_POINTS2 )
				return;
			
			int pts = _cmd.getMax();
			// Example: pts 23 gives combo 2 and simple 3, which is "Super Combo". pts 7 gives
			// combo 0 and simple 7, which is "Nice". pts 40 gives combo 4, which is "Crazy Combo".
			int combo = ( int ) Mathf.Floor( pts / 10f );
			int simple = pts - combo * 10;
			
			if ( combo > 0 || simple > 0 ) 
				tf.enabled = true;
			
			string strComboTmp = string.Empty;
			{
				// Combo levels 1 to 5 get names. Any other level falls back to "Nice" only when
				// simple > 0, and otherwise shows no text.
				if ( combo == 1 )
				{
					strComboTmp = "Combo";
				}
				else if ( combo == 2 )
				{
					strComboTmp = "Super Combo";
				}
				else if ( combo == 3 )
				{
					strComboTmp = "Mega Combo";
				}
				else if ( combo == 4 )
				{
					 strComboTmp = "Crazy Combo";
				}
				else if ( combo == 5 )
				{
					strComboTmp = "Immense Combo";
				}
				else if ( simple > 0 )
				{
					strComboTmp = "Nice";
				}
				
				
			}
			
			if ( strComboTmp != string.Empty )
			{
				tf.text = strComboTmp;
				// The label stays fully opaque for 1 s, then fades from 1 to 0 over 0.5 s.
				// onComplete then restores alpha and hides it for the next event.
				Tweener.addTween( new TweenParams( 1, 0, 0.5f, Transition.Type.LINEAR, onUpdate, null, onComplete ).setDelay( 1f ) );
	
				new ComboAnim( trnsfrm, strComboTmp );
			}
			
			//points pocket
			pointsPocket.showPoints( "+10x" + ( _cmd.getN() / 10 ), _cmd.getPos() );
		}
		
		void onUpdate( float _val, object _params = null )
		{
			tf.material.color = new Color( 1, 1, 1, _val );
		}
		
		void onComplete( object _params = null )
		{
			tf.material.color = new Color( 1, 1, 1, 1);
			tf.enabled = false;
		}
	}
}
