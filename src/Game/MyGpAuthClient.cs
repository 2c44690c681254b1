/*
 * Forwards Gameplus sign-in callbacks: success dispatches CmdSignIn with true and the _userInt
 * value, while failure and sign-out only dispatch a CmdTestText trace.
 */
using com.renvoto.gameplus;
using Framework;
using Test;

namespace Game
{	
	public class MyGpAuthClient : GpAuthClient
	{
		override public void onSignInSucceeded( IGpPlayer _viewer, int _userInt)
		{
			FW.dispatchCmd(CmdTestText.init("GameGooglePlayClient2::SignInSucceeded", -1));
			
			FW.dispatchCmd(CmdSignIn.init(true, _userInt));
		}
		
		override public void onSignInFailed()
		{
			FW.dispatchCmd(CmdTestText.init("GameGooglePlayClient2::SignInFailed", -1));
		}
		
		override public void onSignedOut()
		{
			FW.dispatchCmd(CmdTestText.init("GameGooglePlayClient2::SignedOut", -1));
		}
	}
}
