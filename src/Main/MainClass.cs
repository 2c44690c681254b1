/*
 * Builds the program's long-lived script objects once. The locals are not kept. The objects shown
 * here work through command listeners they register in their constructors. Order matters:
 * LobbyMenusShow is made before the four objects that take it, and BonusCashCalc before EndScript.
 * MainSound switches music and ambient sound on game-state and mode commands. SleepTimeoutScript
 * keeps the screen on for some modes until the lobby is reached. VersionControl stores the
 * configured version.
 */
using UnityEngine;

using Bill.Ui;
using Interaction;
using Framework;
using Shared;
using GuiView;
using Bill;
using Bill.Game;
using MelviNix;
using Achive;
using Framework.MMC;

namespace Main
{
	public class MainClass
	{
		public MainClass()
		{
			VersionControl		_gVCnt					= new VersionControl();
			SleepTimeoutScript	_gSltmtSpt				= new SleepTimeoutScript();
			SkipMenuScript		_gSkmcScr				= new SkipMenuScript();
			GameInfoScript		_gInfScr				= new GameInfoScript();
			MoveMenuScript		_gMovScr				= new MoveMenuScript();
			// Its constructor looks up ButBackWnd, MenuLeaveSale, MenuQuitApp and the game's
			// MenuLeavePvp, so those windows must already exist here.
			ButBackScript		_gBbScr					= new ButBackScript();
			AchiveMenuScript	_gAchMnScr				= new AchiveMenuScript();
			AchiveCompleteScript _gAchCnScr				= new AchiveCompleteScript();
			TimerScript			_gTmrScr				= new TimerScript();
			BonusCashCalc		_gBCCalc				= new BonusCashCalc();
			EndScript			_gEndScr				= new EndScript( _gBCCalc );
			
			AchiveMain			_gAchMain				= new AchiveMain();
			GlobalAchiveMain	_gGAchMain				= new GlobalAchiveMain();

			//sound things
			MainSound			_gMSnd					= new MainSound();

			LobbyMenusShow		_gLbMns					= new LobbyMenusShow();
			TutorialMain		_gTtlMain				= new TutorialMain( _gLbMns );
			
			SaleScript			_gSlScr					= new SaleScript( _gLbMns );
			BuyScript			_gByScr					= new BuyScript();
			EnterScript			_gEntScr				= new EnterScript();
			RankView			_rnkScrn				= new RankView( _gLbMns );
			
			SignInScript		_gSnInScr				= new SignInScript();
			WaitOpponentScript	_gWtOpSpt				= new WaitOpponentScript();
			InviteScript		_gInvSpt				= new InviteScript();
			AiSwapScript		_gAiSwpScr				= new AiSwapScript();
			
			Game.MultyPlayer	_gMltyPly				= new Game.MultyPlayer();
			BillGame			_bG						= new BillGame();
			Game.SocialScript	_gSclScr				= new Game.SocialScript();
			
			StartScreenSocialScript2 _gSSS2				= new StartScreenSocialScript2();
			SocialShare			_gSclShr				= new SocialShare();
			Game.MyTour			_gMyTour				= new Game.MyTour();
			Game.LeadScreenScript _gLdScr				= new Game.LeadScreenScript();
			SmileScript			_gSmlScr				= new SmileScript();
			
			RateMenuScript		_gRtmSpt				= new RateMenuScript( _gLbMns );


		}
	}
	
	/// <summary>
	/// The flags record which loops are playing, so repeated state commands do not start a sound
	/// again.
	/// </summary>
	public class MainSound
	{
		private bool mainMusic = false;
		private bool ambientSound = false;
		public MainSound()
		{
			FW.addCmdListener<CmdQGameStateSet>( (CmdQGameStateSet _c) => 
			{ 
				// Entering the game screen stops only the main music. Ambient sound is stopped
				// separately when a game mode start is requested, and restarted when the mode
				// ends.
				if ( _c.getState() == GameState.GAME_SCR )
				{
					SoundService.get().stopSound("MainMusic");
					mainMusic = false;
				}
				
				else
					
				{
					if ( !mainMusic ) SoundService.get().playSound( "MainMusic", null );
					if ( !ambientSound ) SoundService.get().playSound( "Ambient", null );
					mainMusic = true;
					ambientSound = true;
				}
			});
			
			FW.addCmdListener<CmdGameModeEndNot>( (CmdGameModeEndNot _c) => 
			{ 	
				if ( !ambientSound ){ SoundService.get().playSound( "Ambient", null );}  ambientSound = true; 
				
			}); 
			
			FW.addCmdListener<CmdGameModeStartReq>( (CmdGameModeStartReq _c) => 
			{ 
				SoundService.get().stopSound("Ambient");
				ambientSound = false;
				
			});
		}
	}	
	
	public class SleepTimeoutScript
	{
		public SleepTimeoutScript()
		{
			FW.addCmdListener<CmdGameModeStartReq>( onCmdGameModeStartReq );
			FW.addCmdListener<CmdQGameStateSet>( onCmdQGameStateSet );
		}
		private void onCmdGameModeStartReq( CmdGameModeStartReq _cmd )
		{
			// Modes with IDs 6, 7 or 9 keep the device awake. Going back to the lobby restores the
			// system setting.
			int id = _cmd.getMode().getID();
			
			if (
				(id == 6) ||
				(id == 7) ||
				(id == 9)
				)
			{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
			}
		}
		private void onCmdQGameStateSet( CmdQGameStateSet _cmd )
		{
			if ( _cmd.getState() == GameState.LOBBY_SCR )
			{
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
			}
		}
	}
	public class VersionControl
	{
		private const string configKeyVersion = "VERSION";
		private const string storageKeyVersion = "VERSION";
		
		/// <summary>
		/// A missing stored value reads as null and differs from the config value, so the first run
		/// writes it. Equal values cause no write.
		/// </summary>
		public VersionControl()
		{
			var configVersion = Config.getValue<string>( configKeyVersion );
			var storageVersion = Store.get().getString( storageKeyVersion, null );
			
			if ( configVersion != storageVersion )
			{
				Store.get().setString( storageKeyVersion, configVersion );
			}
		}
	}
}
