/*
 * MyOkPlus supplies MyOkClient. On a successful sign-in it calls StartScreenSocialScript if one
 * exists, and otherwise the sign-in is dropped.
 */
using UnityEngine;
using com.renvoto.okplus;
using GuiView;
using Framework;
using com.renvoto.social;
using com.renvoto.baselib.misc;
//----------------------------------------------
namespace GuiView
{
	public class MyOkClient: OkClient
	{
		public override void onSignInSucceeded()
		{
			if(StartScreenSocialScript.get()!=null)
				StartScreenSocialScript.get().onOkSignIn();
		}
	}
}
public class MyOkPlus: com.renvoto.okplus.OkPlus
{
	protected override OkClient client()
	{
		return new MyOkClient();
	}
}
