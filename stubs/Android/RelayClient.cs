// Stand-in for the device's link to Google Play real-time multiplayer: a connection to stubs/Relay on 127.0.0.1:GAME_RELAY_PORT, whose events reach the game by UnitySendMessage.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace JavaSide
{
	public static class RelayClient
	{
		static StreamWriter writer;
		static readonly ConcurrentQueue<string> events = new ConcurrentQueue<string>();
		/// The names of the players met in rooms, by id.
		public static readonly Dictionary<string, string> peerNames = new Dictionary<string, string>();

		/// Connects and names this player to the relay, once; with no GAME_RELAY_PORT or no relay listening there is no network.
		public static void connect()
		{
			string port = Environment.GetEnvironmentVariable("GAME_RELAY_PORT");
			if (string.IsNullOrEmpty(port) || writer != null) return;
			try
			{
				TcpClient c = new TcpClient("127.0.0.1", Convert.ToInt32(port));
				writer = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\n" };
				StreamReader reader = new StreamReader(c.GetStream());
				new Thread(() => { try { string l; while ((l = reader.ReadLine()) != null) events.Enqueue(l); } catch (IOException) { } }) { IsBackground = true }.Start();
				GameObject pump = new GameObject("__RelayClient");
				pump.AddComponent<RelayPump>();
				UnityEngine.Object.DontDestroyOnLoad(pump);
				send("HELLO " + Java.playerId + " " + Java.playerName);
			}
			catch (SocketException) { writer = null; }
		}

		/// One request line; false when there is no network.
		public static bool send(string line)
		{
			if (writer == null) return false;
			try { writer.WriteLine(line); return true; }
			catch (IOException) { return false; }
		}

		/// Each relay line is "method argument" for the Gameplus object; it is handed over on the main thread, once a frame.
		class RelayPump : MonoBehaviour
		{
			void Update()
			{
				string l;
				while (events.TryDequeue(out l))
				{
					int sp = l.IndexOf(' ');
					string method = sp < 0 ? l : l.Substring(0, sp), arg = sp < 0 ? string.Empty : l.Substring(sp + 1);
					// The peer comes as "id name": the game gets the id, and loads the name by it.
					if (method == "_onMultOppLoaded")
					{
						sp = arg.IndexOf(' ');
						peerNames[arg.Substring(0, sp)] = arg.Substring(sp + 1);
						arg = arg.Substring(0, sp);
					}
					Java.sendMessage(Java.GAMEPLUS, method, arg);
				}
			}
		}
	}
}
