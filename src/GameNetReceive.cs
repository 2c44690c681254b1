/*
 * Receives peer game messages from the framework and replays them as controller events on this
 * dispatcher. CmdMsg2 payloads go straight to parseCmd unless pause2(true) is in effect, in which
 * case they join cmdBuf in arrival order. Room-disconnect interrupts are queued behind any
 * buffered messages, so a disconnect is never reported before moves that arrived earlier. parseCmd
 * ignores a message with an unknown cmd, a missing string field or a non-finite number.
 */
using UnityEngine;

using Framework;
using Game;
using Interaction;
using Shared;



using System.Collections.Generic;

public class GameNetReceive : EventDispatcher {
	
	/// <summary>
	/// Holds JSONObject payloads and CmdRoomDisconnectedInterrupt objects, oldest first; destroy
	/// sets it to null, so no other method may run afterwards.
	/// </summary>
	private List<object> cmdBuf = new  List<object>();
	private bool netPaused = false;

	public GameNetReceive() {

		FW.addCmdListener<CmdMsg2>(onCmdMsg);

		FW.addCmdListener<CmdRoomDisconnectedInterrupt>(onCmdRoomDisconnectedInterrupt);

	}

	public void destroy() {

		FW.removeCmdListener<CmdMsg2>(onCmdMsg);
		
		FW.removeCmdListener<CmdRoomDisconnectedInterrupt>(onCmdRoomDisconnectedInterrupt);

		cmdBuf = null;

	}

	private void onCmdRoomDisconnectedInterrupt (CmdRoomDisconnectedInterrupt _cmd) {

		// When paused with an empty buffer, the disconnect is still reported at once, because
		// nothing earlier is waiting.
		if (netPaused == false || cmdBuf.Count == 0) {
			sendDisconnect(_cmd);
		} else {
			cmdBuf.Add(_cmd);
		}

	}
	
	private void sendDisconnect(CmdRoomDisconnectedInterrupt _cmd) {

		FW.dispatchCmd(CmdRoomDisconnected.init());
		
	}

	public void pause2(bool _b) {

		netPaused = _b;

		if (netPaused == false) {


			// Each entry is removed before it is handled. If handling it calls pause2(true), the
			// check below stops the loop and the remaining entries stay queued for the next
			// resume.
			while (cmdBuf.Count != 0) {
				object obj = cmdBuf[0];
				cmdBuf.RemoveAt(0);


				if (obj is JSONObject) {

					parseCmd(obj as JSONObject);

				} else if (obj is CmdRoomDisconnectedInterrupt) {

					sendDisconnect(obj as CmdRoomDisconnectedInterrupt);

				}


				if (netPaused) break;

			}

		}

		
	}

	public void clearBuffer () {
		cmdBuf.Clear();
	}

	private void onCmdMsg(CmdMsg2 _msg) {

		if (netPaused == false) {
			parseCmd (_msg.getMsg());
		} else {
			cmdBuf.Add(_msg.getMsg());
		}
		
	}

	/// <summary>
	/// Returns true only when every listed name exists and holds a non-null string, and also
	/// returns true when no names are given.
	/// </summary>
	private static bool hasStrFields (JSONObject _obj, params string[] _names) {
		foreach (string n in _names) {
			if (!_obj.HasField(n) || _obj.GetField(n) == null || _obj.GetField(n).str == null) return false;
		}
		return true;
	}

	/// <summary>
	/// The decoded value is cast to float, so a value outside float range becomes infinity and is
	/// rejected here.
	/// </summary>
	private static bool isFinite (float _v) {
		return !float.IsNaN(_v) && !float.IsInfinity(_v);
	}

	private void parseCmd (JSONObject _obj) {

		if (_obj == null || !hasStrFields(_obj, "cmd")) return;

		string cmd = _obj.GetField("cmd").str;

		// angle, force, dx and dy are declared in the shoot section, but the switch block is one
		// scope, so the params and spin sections reuse them after assigning them first.
		switch (cmd) {
		case "shoot":
			if (!hasStrFields(_obj, "ang", "force", "id", "dx", "dy")) break;
			float angle = (float)(UsefulFunc.decode (_obj.GetField("ang").str));
			float force = (float)(UsefulFunc.decode (_obj.GetField("force").str));
			int shootId;
			if (!int.TryParse (_obj.GetField ("id").str, out shootId)) break;
			float dx = (float)(UsefulFunc.decode (_obj.GetField("dx").str));
			float dy = (float)(UsefulFunc.decode (_obj.GetField("dy").str));
			if (!isFinite(angle) || !isFinite(force) || !isFinite(dx) || !isFinite(dy)) break;
			// Spin is dispatched before the shot, so listeners already have the shot's dx and dy
			// when EventCtrlShoot arrives.
			dispatchEvent (new EventCtrlSpin (dx, dy, 0, true));
			dispatchEvent (new EventCtrlShoot (shootId, angle, force, dx, dy));
			break;
		case "params":
			// ang and force are each optional and checked separately, so one message may update
			// either one, both or neither.
			if (hasStrFields(_obj, "ang")) {
				angle = (float)(UsefulFunc.decode (_obj.GetField("ang").str));
				if (isFinite(angle)) {
					dispatchEvent (new EventCtrlRotate (angle));
				}
			}
			if (hasStrFields(_obj, "force")) {
				force = (float)(UsefulFunc.decode (_obj.GetField("force").str));
				if (isFinite(force)) {
					dispatchEvent (new EventCtrlForce (force));
				}
			}
			break;
		case "place":
			if (!hasStrFields(_obj, "posx", "posy")) break;
			float x = (float)(UsefulFunc.decode (_obj.GetField("posx").str));
			float y = (float)(UsefulFunc.decode (_obj.GetField("posy").str));
			if (!isFinite(x) || !isFinite(y)) break;
			dispatchEvent (new EventCtrlPlace (x, y, true));
			break;
		case "spin":
			if (!hasStrFields(_obj, "dx", "dy")) break;
			dx = (float)(UsefulFunc.decode (_obj.GetField("dx").str));
			dy = (float)(UsefulFunc.decode (_obj.GetField("dy").str));
			if (!isFinite(dx) || !isFinite(dy)) break;
			dispatchEvent (new EventCtrlSpin (dx, dy, 0, true));
			break;
		case "pocket":
			if (!hasStrFields(_obj, "pid")) break;
			string id = _obj.GetField("pid").str;
			dispatchEvent (new EventCtrlPocket (id));
			break;
		}
		
	}


}
