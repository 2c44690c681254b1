/*
 * Two share-for-reward flows for the start screen's social window. StartScreenSocialScript is
 * built once three static ready flags are all set; it shows the window and, on the window's button
 * event, signs in through OkPlus. Its onOkSignIn then posts a link and credits 15 gold the first
 * time. StartScreenSocialScript2 does the same through FbPlus, waiting for sign-in and share
 * commands with social id 1 before crediting.
 */
using UnityEngine;

using com.renvoto.okplus;
using com.renvoto.fbplus;

using Bill.Game;
using Framework;
using Game;

using com.renvoto.baselib.misc;

namespace GuiView
{
	/// <summary>
	/// Created only once Torlafen base, billing and the stage are all ready, in any order.
	/// </summary>
	public class StartScreenSocialScript
	{
		private static bool bBillingReady;
		private static bool bStageReady;
		
		private static StartScreenSocialScript singleton;
		private string key;
		private int val;
		private IWndTransform wnd;
		
		private StartScreenSocialScript()
		{
			singleton = this;

			// The store key carries a config-value suffix, so the claimed flag is kept per that
			// value; 0 means the reward has not been claimed.
			key = "SocialShareReward" + Bill.Game.Config.getValue<string>("PLAYER_PREFS_PROPS_OWNED");
			val = Store.get().getInt(key, 0);
			
			wnd = StartScreen.get().trnsfrm.FindWnd("SocialWnd");
			wnd.hasParent = true;
			(wnd.window as StartScreenSocialWnd).setRewardGiven(val != 0);
			
			wnd.addEventListener<EventButPressed>(onEventButPressed);
		}
		
private static bool bTorlafenReady = false;
		
		public static void onBelvoNoReady()
		{
			bTorlafenReady = true;
			check();
		}

		public static void onBillingReady()
		{
			bBillingReady = true;
			check();
		}
		
		public static void onStageReady()
		{
			bStageReady = true;
			check();
		}
		
		private static void check()
		{
			// The singleton test means that any ready call repeated after all three flags are set
			// builds nothing.
			if(bTorlafenReady && bBillingReady && bStageReady && singleton == null)
			{
				new StartScreenSocialScript();
			}
		}
		
		public static StartScreenSocialScript get()
		{
			return singleton;
		}
		
		private void onEventButPressed(EventButPressed _e)
		{
			if(OkPlus.get() != null)
			{
				FW.dispatchCmd(Test.CmdTestText.init("OkPlus signIn"));
				OkPlus.get().signIn();
			}
		}

		public void onOkSignIn()
		{
			FW.dispatchCmd(Test.CmdTestText.init("onOkSignIn"));
			OkPlus.get().shareAddLink(BelvoNo.getMisc().getAppUrlInStore(), StartLocalize.GetTitle("SocialOkPost"));
			
			// The post is made on every call, but only the credit is guarded by val. Afterwards
			// the window shows the given text: setGray(true) halves the alpha, then setGray(false)
			// starts a one-second tween whose completion restores full alpha and shows a toast.
			if(val == 0)
			{
				BillingGame.get().creditBalance(15, GameCurrency.GOLD, false);
				Store.get().setInt(key, 1);
				val = 1;
			}
			
			(wnd.window as StartScreenSocialWnd).setRewardGiven(true);
			(wnd.window as StartScreenSocialWnd).setGray(true);
			(wnd.window as StartScreenSocialWnd).setGray(false);
		}
	}
	
	public class StartScreenSocialScript2
	{
		private string key;
		private int val;
		private IWndTransform wnd;
		
		public StartScreenSocialScript2()
		{
			key = "SocialShareRewardFb" + Bill.Game.Config.getValue<string>("PLAYER_PREFS_PROPS_OWNED");
			val = Store.get().getInt(key, 0);
			
			wnd = StartScreen.get().trnsfrm.FindWnd("SocialWnd");
			wnd.hasParent = true;
			(wnd.window as StartScreenSocialWnd).setRewardGiven(val != 0);
			
			wnd.addEventListener<EventButPressed>(onEventButPressed);
		}
		
		private void onEventButPressed(EventButPressed _e)
		{
			if(FbPlus.get() != null)
			{
				// If the user is already signed in, a CmdSocialSignIn with id 1 is passed straight
				// to the handler. Otherwise the handler is registered before signIn, so the reply
				// command is caught.
				if(FbPlus.get().isSignedIn())
				{
					onCmdSocialSignIn(CmdSocialSignIn.init(1));
				}
				else
				{
					FW.addCmdListener<CmdSocialSignIn>(onCmdSocialSignIn);
					FbPlus.get().signIn();
				}
			}
		}
		
		private void onCmdSocialSignIn(CmdSocialSignIn _cmd)
		{
			// Other social ids are ignored, and the listener stays registered until a command with
			// id 1 arrives.
			if(_cmd.getSocialId() != 1)
			{
				return;
			}
			
			// Removing the listener stops later sign-in commands from reopening the dialog. The
			// share listener is added before the dialog is presented, so its result is caught.
			FW.removeCmdListener<CmdSocialSignIn>(onCmdSocialSignIn);
			BelvoNo.getMisc().debugLog("StartScreenSocialScript2::onCmdSocialSignIn", LOG_COLOR.DEBUG);
			
			FW.addCmdListener<CmdSocialShare>(onCmdSocialShare);

			FbPlus.get().presentShareDialog("Pool World Tour", StartLocalize.GetTitle("SocialOkPost"), StartLocalize.GetTitle("SocialOkDesc"), BelvoNo.getMisc().getAppUrlInStore());
		}
		
		private void onCmdSocialShare(CmdSocialShare _cmd)
		{
			BelvoNo.getMisc().debugLog("StartScreenSocialScript2::onCmdSocialShare", LOG_COLOR.DEBUG);
			
			if(_cmd.getSocialId() != 1)
			{
				return;
			}
			
			FW.removeCmdListener<CmdSocialShare>(onCmdSocialShare);
			
			if(val == 0)
			{
				BillingGame.get().creditBalance(15, GameCurrency.GOLD, false);
				Store.get().setInt(key, 1);
				val = 1;
			}
			
			(wnd.window as StartScreenSocialWnd).setRewardGiven(true);
			(wnd.window as StartScreenSocialWnd).setGray(true);
			(wnd.window as StartScreenSocialWnd).setGray(false);
		}
	}
}
