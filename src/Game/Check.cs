/*
 * Compares checksums between this client and its real-time multiplayer peer. Each CmdTestCheckSumm
 * stores the value and text under a running key, then broadcasts it as a "check" JSON message.
 * Peer messages arrive through CmdMsg2 and are stored under the key they carry. Whichever side
 * arrives second triggers showSumm, which dispatches a line with the key, both values and the
 * text. The remaining classes are command payloads. Each has an init that takes the instance from
 * CmdSingleton.get() when one exists, or else a new one, and overwrites its fields.
 */
using System;
using System.Collections.Generic;
using Framework;
using com.renvoto.gameplus;

namespace Game
{
	public class Check
	{
		/// <summary>
		/// Sequence number for the next local checksum. Local and remote values are paired only by
		/// this counter, so the nth local check is compared with the peer's nth.
		/// </summary>
		private int					localKey = 0;

		/// <summary>
		/// Values received from the peer, keyed by the sender's counter, and this side's own
		/// values, keyed by localKey.
		/// </summary>
		private Dictionary<int, float>	localCheckSumm = new Dictionary<int, float>();
		private Dictionary<int, float>	receiveCheckSumm = new Dictionary<int, float>();

		/// <summary>
		/// Text for each local checksum, read back only by showSumm.
		/// </summary>
		private Dictionary<int, String>	localDesc = new Dictionary<int, String>();


		public Check()
		{
			FW.addCmdListener<CmdMsg2>(onCmdMsg);

			FW.addCmdListener<CmdTestCheckSumm>(onCmdTestCheckSumm);
		}
	

		private void onCmdTestCheckSumm(CmdTestCheckSumm _cmd)
		{
			// Both dictionaries are filled before any lookup, because showSumm reads
			// localCheckSumm and localDesc for this key.
			localCheckSumm[localKey] = _cmd.getSumm();
			localDesc[localKey] = _cmd.getDesc();
			
			// Must run before the increment, since sendCheckSumm reads localKey as the message
			// key.
			sendCheckSumm(_cmd.getSumm ());
			
			// If the peer's value for this key has already arrived, the pair is shown now;
			// otherwise onCmdMsg shows it when the value arrives.
			if(receiveCheckSumm.ContainsKey(localKey)) {
				showSumm(localKey);
			}
			
			localKey++;
		}
		
		private void sendCheckSumm(float _check)
		{
			JSONObject msg = new JSONObject();
			msg.AddField("cmd", "check");
			// Value and key travel as strings and are parsed back with Convert in onCmdMsg.
			msg.AddField("val", _check.ToString());
			msg.AddField("key", localKey.ToString());
			MultyPlayer.get().BroadcastRealTimeMessage(msg, BROADCAST_TYPE.RELIABLE);
		}
		
		
		private void onCmdMsg(CmdMsg2 _cmd)
		{
			JSONObject msg = _cmd.getMsg();
			
			// Only the "check" command is handled here; other messages on the same command are
			// ignored.
			switch (_cmd.getCmdName())
			{
			case "check":
				// A value or key that is not numeric makes Convert throw.
				float check = Convert.ToSingle(msg.GetField("val").str);
				int key = Convert.ToInt32(msg.GetField("key").str);

				// A repeated key overwrites the earlier received value.
				receiveCheckSumm[key] = check;

				if(localCheckSumm.ContainsKey(key)) {
					showSumm(key);
				}
				break;
			}
		}
		

		private void showSumm(int _key)
		{
			// Builds the text as key, local value, received value and description joined by
			// underscores, for example "3___1.5___1.5_____hp". It is called only when both
			// dictionaries hold the key.
			FW.dispatchCmd(Test.CmdTestText.init(_key + "___" + localCheckSumm[_key] + "___" + receiveCheckSumm[_key] + "_____" + localDesc[_key], -1));
		}
	}


	public class CmdTestCheckSumm : CmdSingleton<CmdTestCheckSumm>
	{
		private float	summ;
		private String	desc;


		public CmdTestCheckSumm() {}


		public float getSumm() {return summ;}
		public String getDesc() {return desc;}

	
		public static CmdTestCheckSumm init(float _summ, String _desc)
		{
			// init keeps the returned instance and overwrites its fields, so values passed to an
			// earlier init are replaced.
			CmdTestCheckSumm me = CmdTestCheckSumm.get() ?? new CmdTestCheckSumm();

			me.summ = _summ;
			me.desc = _desc;

			return me;
		}
	}


	public class CmdRoomConnected : CmdSingleton<CmdRoomConnected>
	{
		private int 	roomId;
		private int		socketId;


		public CmdRoomConnected() {}


		public int getRoomId() {return roomId;}
		public int getSocketId() {return socketId;}


		public static CmdRoomConnected init(int _roomId, int _socketId)
		{
			CmdRoomConnected me = CmdRoomConnected.get() ?? new CmdRoomConnected();

			me.roomId = _roomId;
			me.socketId = _socketId;
	
			return me;
		}
	}


	public class CmdRoomCreated : CmdSingleton<CmdRoomCreated>
	{
		private int 	roomId;
		private int		socketId;
		private long	timestampmillis;


		public CmdRoomCreated() {}


		public int getRoomId() {return roomId;}
		public int getSocketId() {return socketId;}
		public long getCreatedStamp() {return timestampmillis;}


		public static CmdRoomCreated init(int _roomId, int _socketId, long _timestampmillis)
		{
			CmdRoomCreated me = CmdRoomCreated.get() ?? new CmdRoomCreated();

			me.roomId = _roomId;
			me.socketId = _socketId;
			me.timestampmillis = _timestampmillis;
	
			return me;
		}
	}


	public class CmdRoomDisconnected : CmdSingleton<CmdRoomDisconnected>
	{
		public CmdRoomDisconnected() {}


		/// <summary>
		/// No payload: init only obtains the instance.
		/// </summary>
		public static CmdRoomDisconnected init()
		{
			CmdRoomDisconnected me = CmdRoomDisconnected.get() ?? new CmdRoomDisconnected();
		
			return me;
		}
	}


	public class CmdRoomDisconnectedInterrupt : CmdSingleton<CmdRoomDisconnectedInterrupt>
	{
		public CmdRoomDisconnectedInterrupt() {}


		public static CmdRoomDisconnectedInterrupt init()
		{
			CmdRoomDisconnectedInterrupt me = CmdRoomDisconnectedInterrupt.get() ?? new CmdRoomDisconnectedInterrupt();

			return me;
		}
	}


	public class CmdVwrTimeOut : CmdSingleton<CmdVwrTimeOut>
	{
		public CmdVwrTimeOut() {}


		public static CmdVwrTimeOut init()
		{
			CmdVwrTimeOut me = CmdVwrTimeOut.get() ?? new CmdVwrTimeOut();

			return me;
		}
	}


	public class CmdOppTimeOut : CmdSingleton<CmdOppTimeOut>
	{
		public CmdOppTimeOut() {}


		public static CmdOppTimeOut init()
		{
			CmdOppTimeOut me = CmdOppTimeOut.get() ?? new CmdOppTimeOut();

			return me;
		}
	}


	public class CmdVwrReady : CmdSingleton<CmdVwrReady>
	{
		public bool isReady;

		public CmdVwrReady() {}


		public static CmdVwrReady init(bool _bReady)
		{
			CmdVwrReady me = CmdVwrReady.get() ?? new CmdVwrReady();

			me.isReady = _bReady;

			return me;
		}
	}


	public class CmdOppReady : CmdSingleton<CmdOppReady>
	{
		public bool isReady;

		public CmdOppReady() {}


		public static CmdOppReady init(bool _bReady)
		{
			CmdOppReady me = CmdOppReady.get() ?? new CmdOppReady();

			me.isReady = _bReady;

			return me;
		}
	}


	public class CmdMsg2 : CmdSingleton<CmdMsg2>
	{
		private JSONObject msg;
		private String cmdName;

		
		public CmdMsg2() {}

		
		public JSONObject getMsg() {return msg;}
		public String getCmdName() {return cmdName;}


		public static CmdMsg2 init(JSONObject _msg)
		{
			CmdMsg2 me = CmdMsg2.get() ?? new CmdMsg2();
			
			me.msg = _msg;
			// The command name is read from the message's "cmd" field when the command is built,
			// and onCmdMsg switches on it. Check's own broadcasts set that field to "check".
			me.cmdName = _msg.GetField("cmd").str;

			return me;
		}
	}


	public class CmdSwitchToWaitScreen : CmdSingleton<CmdSwitchToWaitScreen>
	{
		private bool wait;
		private string msg;


		public CmdSwitchToWaitScreen() {}


		public bool isWait() {return wait;}
		public string getMsg() {return msg;}


		public static CmdSwitchToWaitScreen init(bool _isWait, String _msg)
		{
			CmdSwitchToWaitScreen me = CmdSwitchToWaitScreen.get() ?? new CmdSwitchToWaitScreen();
			
			me.wait = _isWait;
			me.msg = _msg;

			return me;
		}
	}


	public class CmdSignIn : CmdSingleton<CmdSignIn>
	{
		private bool success;
		private int userInt;


		public CmdSignIn() {}


		public bool getState() {return success;}
		public int getUserInt() {return userInt;}


		public static CmdSignIn init(bool _success, int _userInt)
		{
			CmdSignIn me = CmdSignIn.get() ?? new CmdSignIn();
			
			me.success = _success;
			me.userInt = _userInt;

			return me;
		}
	}


	public class CmdInvitationReceived : CmdSingleton<CmdInvitationReceived>
	{
		private String invId;
		private IGpPlayer player;


		public CmdInvitationReceived() {}


		public String getInvId() {return invId;}
		public IGpPlayer getPlayer() {return player;}


		public static CmdInvitationReceived init(IGpPlayer _player, String _invId)
		{
			CmdInvitationReceived me = CmdInvitationReceived.get() ?? new CmdInvitationReceived();
			
			me.player = _player;
			me.invId = _invId;

			return me;
		}
	}
}
