using UnityEngine;

namespace Framework {
/// <summary>
/// Process-wide event bus; commands are dispatched as events and listeners subscribe by command
/// type.
/// </summary>
public sealed class FW : EventDispatcher
{
	private static FW singleton = null;
	private				FW(){}
	/// <summary>
	/// Created on first use; not safe if called from several threads.
	/// </summary>
	static FW			get(){ return singleton ?? (singleton = new FW()); }
	
	static public void dispatchCmd(Cmd _cmd)
	{
		get ().dispatchEvent (_cmd);
	}
	
	static public void addCmdListener<CmdT>(EvListener<CmdT> listener) where CmdT : class // new не работает почему то, приходится выключать проверку CmdT на new
	{
		get ().addEventListener<CmdT>(listener);
	}
	
	static public void removeCmdListener<CmdT>(EvListener<CmdT> listener) where CmdT : class // new не работает почему то, приходится выключать проверку CmdT на new
	{
		get ().removeEventListener<CmdT>(listener);
	}
	
	static public float getTimeSecs()
	{
		return Time.time;
	}
	
	/// <summary>
	/// Logs through the command bus instead of calling Unity directly; a null argument throws.
	/// </summary>
	static public void Log(object o)
	{
		dispatchCmd( CmdILogMsg.init (o.ToString()));
	}
}
}
