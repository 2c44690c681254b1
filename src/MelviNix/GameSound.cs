/*
 * Turns physics collisions and cue controller events into sounds. Each handler divides the event
 * force by 1700 and clamps the result; that value picks a strong or weak sample and sets its
 * volume. The listeners are added in the constructor, and destroy must be called to remove them
 * and drop the references.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Framework.MMC;
using Bill.Game;
using Interaction;
using Achive;

namespace MelviNix
{
	public class GameSound
	{
		private Phys.PhysWorld world;
		private Interaction.IController ctrl;
		
		public GameSound(Phys.PhysWorld _world, Interaction.IController _ctrl)
		{
			world = _world;
			world.addEventListener<Phys.EventBallBallCollide>( onBallBallCollide, 0 );
			world.addEventListener<Phys.EventBallWallCollide>( onBallWallCollide, 0 );
			world.addEventListener<Phys.EventBallInside>( onBallInside, 0 );
			
			ctrl = _ctrl;
			ctrl.addEventListener<EventCtrlShoot>( onCtrlShoot, 0 );	
			ctrl.addEventListener<EventCtrlPlace>( onCtrlPlace, 0 );
		}
		
		public void destroy()
		{
			world.removeEventListener<Phys.EventBallBallCollide>( onBallBallCollide );
			world.removeEventListener<Phys.EventBallWallCollide>( onBallWallCollide );
			world.removeEventListener<Phys.EventBallInside>( onBallInside );
			world = null;
			
			ctrl.removeEventListener<EventCtrlShoot>( onCtrlShoot );	
			ctrl.removeEventListener<EventCtrlPlace>( onCtrlPlace );
			ctrl = null;
		}
		
		private void onCtrlPlace( EventCtrlPlace _ev )
		{
			if ( _ev.finished )
			{	
				SoundService.get().playSound( "SndPlace", null );
			}
		}
		
		/// <summary>
		/// Clamped to 0.1–0.8. Force 1020 gives 0.6, which plays StrikeStrong at volume 0.6. Force
		/// 340 gives 0.2, which plays StrikeWeak at volume 2.0.
		/// </summary>
		private void onCtrlShoot( EventCtrlShoot _ev )
		{
			float dec = _ev.force / 1700;
			if ( dec > 0.8f ) dec = 0.8f;
			if ( dec < 0.1f ) dec = 0.1f;
			
			
			if ( dec > 0.4f )
			{
				SoundService.get().playSound( "StrikeStrong", new Hashtable() {{ "Volume", dec}} );
			}
			else
			{
				SoundService.get().playSound( "StrikeWeak", new Hashtable() {{ "Volume", dec*10}} );
			}
		}
		
		/// <summary>
		/// Not clamped: a force above 510 (0.3) picks BallInside1.
		/// </summary>
		private void onBallInside( Phys.EventBallInside _ev )
		{
			if ( _ev.state != Phys.PhysState.PHYS_STATE_HIT ) return;
			
			float dec = _ev.force / 1700;
			
			if ( dec > 0.3f )
			{
				SoundService.get().playSound( "BallInside1", null );
			}
			else
			{
				SoundService.get().playSound( "BallInside2", null );
			}
			
		}
		
		/// <summary>
		/// Force 3400 gives 2, clamped to 1, for volume 6. Force 170 gives 0.1, raised to 0.2, for
		/// volume 1.2.
		/// </summary>
		private void onBallWallCollide( Phys.EventBallWallCollide _ev )
		{
			if ( _ev.state != Phys.PhysState.PHYS_STATE_HIT ) return;
			
			float dec = _ev.force / 1700;
			
			if ( dec > 1.0f ) dec = 1.0f;
			if ( dec < 0.2f ) dec = 0.2f;
			
			SoundService.get().playSound( "WallWeak", new Hashtable() {{ "Volume", dec * 6}} );
		}
		
		/// <summary>
		/// The 0.02 floor keeps light touches audible. Above 0.4 (force 680) the strong sample
		/// plays.
		/// </summary>
		private void onBallBallCollide( Phys.EventBallBallCollide _ev )
		{
			if ( _ev.state != Phys.PhysState.PHYS_STATE_HIT ) return;
			
			float dec = _ev.force / 1700;
			
			if ( dec > 0.8f ) dec = 0.8f;
			if ( dec < 0.02f ) dec = 0.02f;
			
			if ( dec > 0.4f )
			{
				SoundService.get().playSound( "CollisionStrong", new Hashtable() {{ "Volume", dec}} );
			}
			else
			{
				SoundService.get().playSound( "CollisionWeak", new Hashtable() {{ "Volume", dec * 1.5f}} );
			}
		}
	}
}
