/*
 * Adds sequence numbering and resends on top of an unreliable broadcast. Each outgoing message
 * carries snd (the last reliable number used), rlb, and rec (the highest number received in
 * order). Reliable messages stay in sndMsg until the peer's rec covers them. Received reliable
 * messages wait in recMsg and are dispatched as CmdMsg2 strictly in sequence, and gaps are settled
 * by exchanging sync messages.
 */
using Framework;
using Shared;
using System.Collections;
using System.Collections.Generic;
using Test;

namespace Game
{
	public class MpMsg
	{
		/// <summary>
		/// Both counters start at -1, so the first reliable message is numbered 0;
		/// startRealTimeSession(true) restores this.
		/// </summary>
		int sndNum = -1;
		Dictionary<int, JSONObject> sndMsg = new Dictionary<int, JSONObject>();
		int recNum = -1;
		Dictionary<int, JSONObject> recMsg = new Dictionary<int, JSONObject>();
		Timer timer;
		bool sessionActive;

		public MpMsg()
		{
			timer = new Timer(onPing, 10);

			FW.addCmdListener<CmdRoomDisconnectedInterrupt>(
				(_cmd) =>{
					this.startRealTimeSession(false);
				});
		}

		public void startRealTimeSession(bool _b)
		{
			sessionActive = _b;
			if(_b)
			{
				sndNum = -1;
				sndMsg.Clear();
				recNum = -1;
				recMsg.Clear();
				timer.start();
			}
			else
			{
				timer.stop();
			}
		}

		public void broadcastRealTimeMessage(JSONObject _o, bool _reliable)
		{
			if(!sessionActive)
				return;
			if(_reliable)
			{
				sndNum ++;
				sndMsg[sndNum] = _o;
			}
			
			// An unreliable message keeps the last reliable number in snd, so even a ping tells
			// the peer which reliable messages should exist.
			_o.AddField("snd", sndNum);
			_o.AddField("rlb", _reliable);
			_o.AddField("rec", recNum);
			
			string data = _o.ToString();
			
			// The transport is always asked for unreliable delivery; reliability comes from the
			// numbering and resends in this class.
			Gameplus.getMultiplayer().broadcastRealTimeMessage(data, com.renvoto.gameplus.BROADCAST_TYPE.UNRELIABLE);
			
			resetPing();
		}
		
		private void dispatchReadyCmd()
		{
			while(recMsg.ContainsKey(recNum+1))
			{
				recNum ++;
				JSONObject json2 = recMsg[recNum];
				FW.dispatchCmd(CmdMsg2.init(json2));
				recMsg.Remove(recNum);
			}
		}

		/// <summary>
		/// Walks down from the peer's rec and stops at the first number not held. For example, with
		/// 3 to 5 stored and rec 5, it removes 5, 4 and 3.
		/// </summary>
		private void removeSendedCmd(int _oppRec)
		{
			while(sndMsg.ContainsKey(_oppRec) )
			{
				sndMsg.Remove(_oppRec);
				_oppRec --;
			}
		}
		
		public void realTimeMessageReceived(string _msg)
		{	
			resetPing();
			
			FW.dispatchCmd(CmdTestText.init("rt_rec_ "+_msg, -1));
			JSONObject json = new  JSONObject(_msg);

			//SYNC DATA RECIEVED
			string cmdName = json.GetField("cmd").str;
			bool isResendMessage = false;

			bool bIsAsk = false;
			if(cmdName == "sync")
			{
				if(json.HasField("rsd"))
					isResendMessage = true;
				if(json.HasField("ask"))
					bIsAsk = true;
			}
			
			int oppSndNum = (int)(json.GetField("snd").n);
			if(isResendMessage)
			{
				ArrayList lst = (json.GetField("rsd").list);
				foreach(JSONObject o in lst)
				{
					int sd = (int)(o.GetField("snd").n);
					recMsg[sd] = o;
				}
			}
			else
			{
				bool rlb = json.GetField("rlb").b;
				if(rlb)
				{
					recMsg[oppSndNum] = json;
				}
				else
				{
					FW.dispatchCmd(CmdMsg2.init(json));
				}
			}
			dispatchReadyCmd();

			JSONObject ost = null;
			// Example: with recNum 2, a reliable message with snd 5 leaves 3 and 4 missing, so
			// askLostMsg returns [3,4] to request them.
			if(oppSndNum >= recNum +1)
			{
				ost = askLostMsg(recNum +1, oppSndNum);
			}
			
			int oppRec = (int)(json.GetField("rec").n);
			JSONObject rsd = null;
			if(bIsAsk)
			{
				rsd = resendMsg(json.GetField("ask").list);
			}
			else if(sndNum >oppRec)
			{
				rsd = resendMsg(oppRec + 1, sndNum);
			}
			removeSendedCmd(oppRec);

			if(rsd!=null || ost!=null )
			{
				JSONObject o = new JSONObject(JSONObject.Type.OBJECT);
				o.AddField("cmd", "sync");
				if(rsd!=null)
					o.AddField("rsd", rsd);
				if(ost!=null)
					o.AddField("ask", ost);
				
				broadcastRealTimeMessage(o, false);
			}
		}
		
		private JSONObject askLostMsg(int n1, int n2)
		{
			JSONObject pns = new JSONObject(JSONObject.Type.ARRAY);
			for(int i=n1; i<=n2; i++)
			{
				if( !recMsg.ContainsKey(i) )
				{
					pns.AddField(i);
				}
			}
			if(pns.list.Count==0)
				return null;
			return pns;
		}
		
		private JSONObject resendMsg(int n1, int n2)
		{
			JSONObject r = new JSONObject(JSONObject.Type.ARRAY);
			for(int i=n1; i<=n2; i++)
			{
				if(sndMsg.ContainsKey(i) )
				{
					r.Add(sndMsg[i]);
				}
			}
			
			if(r.list.Count==0)
				return null;
			return r;
		}

		private JSONObject resendMsg(ArrayList _pns)
		{
			JSONObject r = new JSONObject(JSONObject.Type.ARRAY);
			foreach(JSONObject o in _pns)
			{
				if(sndMsg.ContainsKey((int)(o.n)) )
				{
					r.Add(sndMsg[(int)(o.n)]);
				}
			}
			if(r.list.Count==0)
				return null;
			return r;
		}
		
		private void resetPing()
		{
			timer.reset();
		}
		
		private void onPing()
		{
			JSONObject o = new JSONObject(JSONObject.Type.OBJECT);
			o.AddField("cmd", "ping");
			broadcastRealTimeMessage(o, false);
		}
	}
}
