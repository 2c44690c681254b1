/*
 * Builds an outgoing command by encoding a Hashtable to JSON text with MiniJSON and storing that
 * text on one shared instance, which init returns; a later init replaces the text.
 */
using System.Collections;

namespace Framework
{
	public class CmdQNetCmdSend : Framework.Cmd
	{
		private CmdQNetCmdSend() {}

		public static	CmdQNetCmdSend	init(Hashtable cmd)
		{
			string		strcmd					 = MiniJSON.JSON.JsonEncode(cmd);
			get().strcmd						 = strcmd;
			return	get();
		}

		private string		strcmd;
		public string	getCmdStr() {	return strcmd;	}

		static CmdQNetCmdSend	singleton;
		private static CmdQNetCmdSend		get() { return singleton!=null ? singleton : singleton = new CmdQNetCmdSend(); }
	}
}
