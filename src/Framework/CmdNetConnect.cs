/*
 * Connection request and answer commands. init writes the address and port onto one shared
 * CmdQNetConnect instance and returns it, so each call overwrites the values from the previous
 * call.
 */
namespace Framework
{
	public class CmdQNetConnect : Framework.Cmd
	{
		private CmdQNetConnect() {}

		public static	CmdQNetConnect	init(string _IPAddress, int _port) {
			get().IPAddress		= _IPAddress;
			get().port			= _port;
			return get();
		}

		private string		IPAddress;
		private int			port;

		public string	getIPAddress() {	return IPAddress;	}
		public int		getPort() {			return port;	}

		static CmdQNetConnect	singleton;
		/// <summary>
		/// Creates the single instance lazily on first use; the private constructor stops other
		/// code from making more.
		/// </summary>
		private static CmdQNetConnect		get() { return singleton!=null ? singleton : singleton = new CmdQNetConnect(); }
	}

	public class CmdANetConnect : Framework.CmdANetCmd
	{
		public static int		ERR_CONNECTION_FAIL = 1;
	}
}
