using UnityEngine;
using Framework;

namespace GuiView
{
	public static class SignInLocation { public const int Shop = 2; }

	public class SignInScript
	{
		private IWndTransform		tMenuSignIn;
		
		public SignInScript()
		{
			// The window is looked up once here, so it must already exist on the stage when this
			// is constructed.
			tMenuSignIn = Window.stage.FindWnd("MenuSignIn");
			
			tMenuSignIn.addEventListener<EventButPressed>(onSignIn);
			
			FW.addCmdListener<CmdDisplaySignInMenu>(onCmdDisplaySignInMenu);
		}
		
		private void onSignIn(EventButPressed _e)
		{
			if(_e.butId == 1) {
				Gameplus.getAuth().signIn(SignInLocation.Shop);		
			}
		}
		
		private void onCmdDisplaySignInMenu(CmdDisplaySignInMenu _cmd)
		{
			tMenuSignIn.hasParent = true;
			(tMenuSignIn.window as SimpleWnd).setDescText(_cmd.getText());
		}
	}
	
	public class CmdDisplaySignInMenu : CmdSingleton<CmdDisplaySignInMenu>
	{
		private string	text = null;
		
		public CmdDisplaySignInMenu()
		{	
		}
		
		public string 			getText() { return text; }
		
		
		static public CmdDisplaySignInMenu	init(string _text)
		{
			// This reuses the instance returned by get() when there is one, so each init
			// overwrites the text of that shared command.
			CmdDisplaySignInMenu t = get() ?? new CmdDisplaySignInMenu();
			t.text = _text;
			return t;
		}	
		
		
	}
}
