/*
 * Command types for the ball window and for log messages. Each type keeps one lazily created
 * static instance; init overwrites its fields and returns that same object. A command must
 * therefore be handled before the next init of its type, and any held reference sees later values.
 * CmdIBallGet also carries a result field that the listener fills in.
 */
using Framework;

namespace Framework
{ 
	public class CmdIBallsEmpty : Cmd
	{
		private static CmdIBallsEmpty singleton;

		/// <summary>
		/// A private constructor leaves init as the only way to obtain the shared instance.
		/// </summary>
		private CmdIBallsEmpty(){}

		static public CmdIBallsEmpty init()
		{
			return get();
		}

		static private CmdIBallsEmpty get()
		{
			return singleton == null ? (singleton = new CmdIBallsEmpty()) : singleton;
		}
	}

	public class CmdIBallAdd : Cmd
	{
		private string ballID;
		private static CmdIBallAdd singleton;

		private CmdIBallAdd(){}

		static public CmdIBallAdd init(string _ballID)
		{
			get().ballID = _ballID; return get();
		}

		public string getBallID() {
			return ballID;
		}

		static private CmdIBallAdd get()
		{
			return singleton == null ? (singleton = new CmdIBallAdd()) : singleton;
		}
	}

	public class CmdIBallDel : Cmd
	{
		private string ballID;

		private float dGX;
		private float dGY;
		private bool bAnimated = false;
		private static CmdIBallDel singleton;

		private CmdIBallDel(){}

		/// <summary>
		/// Clears the animated flag but keeps the previous deltas, which are read only for animated
		/// deletions.
		/// </summary>
		static public CmdIBallDel init(string _ballID)
		{
			get().bAnimated = false;
			get().ballID = _ballID; 
			return get();
		}

		static public CmdIBallDel init(string _ballID, float _dGX, float _dGY)
		{
			get().bAnimated = true;
			get().ballID = _ballID;
			get().dGX = _dGX;
			get().dGY = _dGY;
			return get();
		}

		public string getBallID()
		{
			return ballID;
		}

		public bool getIsAnimatedDel()
		{
			return bAnimated;
		}

		public float getBallDeltaGx()
		{
			return dGX;
		}

		public float getBallDeltaGy()
		{
			return dGY;
		}

		static private CmdIBallDel get()
		{
			return singleton == null ? (singleton = new CmdIBallDel()) : singleton;
		}
	}

	public class CmdIBallSetPos : Cmd
	{
		/// <summary>
		/// Public so the ball window can read it directly.
		/// </summary>
		public string ballID;
		private float gx;
		private float gy;
		private static CmdIBallSetPos singleton;

		private CmdIBallSetPos(){}

		public float getXGame()
		{
			return gx;
		}
		
		public float getYGame()
		{
			return gy;
		}

		static public CmdIBallSetPos init(string _ballID, float _gx, float _gy)
		{
			get().gx = _gx;
			get().gy = _gy;
			get().ballID = _ballID;
			return get();
		}

		static private CmdIBallSetPos get()
		{
			return singleton == null ? (singleton = new CmdIBallSetPos()) : singleton;
		}
	}

	public class CmdIBallGet : Cmd
	{		
		private CmdIBallGet() {}

		/// <summary>
		/// Filled by the listener; init does not clear it, so it keeps the previous result until
		/// the next lookup runs.
		/// </summary>
		public GameBall ball;
		public string ballID;
		private static CmdIBallGet singleton;

		static public CmdIBallGet init(string _ballID)
		{
			get().ballID = _ballID;
			return get();
		}

		static private CmdIBallGet get()
		{
			return singleton == null ? (singleton = new CmdIBallGet()) : singleton;
		}
	}

	public class CmdILogMsg : Cmd
	{
		public string msg;
		private static CmdILogMsg singleton;

		private CmdILogMsg() {}

		static public CmdILogMsg init(string _msg)
		{
			get().msg = _msg;
			return get();
		}

		static private CmdILogMsg get()
		{
			return singleton == null ? (singleton = new CmdILogMsg()) : singleton;
		}
	}
}
