/*
 * Wraps a received network command by keeping the raw text and a JSONObject parsed from it once,
 * in the constructor.
 */
namespace Framework
{
	public class CmdANetCmd : Framework.CmdA
	{
		protected CmdANetCmd() {}
	}

	public class CmdNNetCmdReceived : Framework.CmdANetCmd
	{
		private string		m_strCmd;
		private JSONObject	cmd;

		public CmdNNetCmdReceived(string _strCmd)
		{
			m_strCmd	= _strCmd;
			cmd = new JSONObject(_strCmd);
		}

		public JSONObject	getCmd()	{	return cmd;	}
		public string		strCmd()	{	return m_strCmd;	}
	}
}
