/*
 * MyFbPlus creates a new client on each client() call. The client logs each callback and
 * dispatches CmdSocialSignIn on sign-in or CmdSocialShare after a share post, both with social id
 * 1, for other code to handle.
 */
using UnityEngine;
using com.renvoto.baselib.misc;
using com.renvoto.fbplus;
using Framework;
using Game;
using Bill.Game;

public class MyFbPlus: FbPlus
{
	protected override FbClient client()
	{
		BelvoNo.getMisc().debugLog("MyFbClient::client", LOG_COLOR.DEBUG);
		return new MyFbClient();
	}

	private class MyFbClient: FbClient
	{
		public override void onSignInSucceeded()
		{
			BelvoNo.getMisc().debugLog("MyFbClient::onSignInSucceeded", LOG_COLOR.DEBUG);
			FW.dispatchCmd(CmdSocialSignIn.init(1));
		}
		public override void onSharePostPerformed()
		{
			BelvoNo.getMisc().debugLog("MyFbClient::onSharePostPerformed", LOG_COLOR.DEBUG);
			FW.dispatchCmd(CmdSocialShare.init(1));
		}
	}
}
