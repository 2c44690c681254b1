/*
 * Carries a viewer flag change from the FlagsPlus client into the command bus. CmdFlagChanged
 * reuses one singleton instance and overwrites its fields on each init. So listeners should read
 * the fields while the command is being dispatched.
 */
using Bill.Game;
using Bill.Ui;
using com.renvoto.flagsplus;
using Framework;
using Shared;
using UnityEngine;
using Game;

public class MyFlagsPlus : FlagsPlus
{
	protected override FlagsClient client()
	{
		return new MyFlagClient();
	}
}

namespace Game
{
	public class MyFlagClient : FlagsClient
	{
		public void onVwrFlagChanged( string newFlag )
		{
			// This path always marks the flag as the viewer's own.
			FW.dispatchCmd( CmdFlagChanged.init( newFlag, true ) );
		}
	}
	
	public class CmdFlagChanged : CmdSingleton<CmdFlagChanged>
	{
		private string flagId;
		private bool isFlagVwr;
		
		public bool getFlagIsVwr()
		{
			return isFlagVwr;
		}
		
		public string getFlagId()
		{
			return flagId;
		}
		
		public static CmdFlagChanged init( string _flagId, bool _isFlagVwr )
		{
			// A new instance is made only when CmdSingleton has none. Otherwise the existing one
			// is overwritten, and earlier values are lost.
			CmdFlagChanged cmd = CmdSingleton<CmdFlagChanged>.get() ?? new CmdFlagChanged();
			cmd.flagId = _flagId;
			cmd.isFlagVwr = _isFlagVwr;
			return cmd;
		}
	}
}

namespace GuiView
{
	public class ChangeFlagWnd : SimpleWnd
	{
		public ChangeFlagWnd( uint _z ) :
		base( _z, StartLocalize.GetTitle("ButYes"), StartLocalize.GetTitle("ButNo"), string.Empty, StartLocalize.GetTitle("FlagSelect") )
		{ }
	}
}
