// Stand-in for Google Play real-time multiplayer behind the game's Java layer: a line relay on 127.0.0.1 that pairs rooms, passes messages and carries invitations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

class Relay
{
	// Field separator of the payloads the game's clients split.
	const string D = " %@# ";

	class Player
	{
		public string id = "", name = "", kind;
		public StreamWriter w;
		public Player peer;
		public void send(string line) { try { w.WriteLine(line); } catch (Exception) {} }
	}

	class Invite
	{
		public string id;
		public Player from, to;
	}

	static readonly object lk = new object();
	static readonly List<Player> players = new List<Player>();
	static readonly List<Invite> invites = new List<Invite>();
	static int invNum;

	static void Main(string[] args)
	{
		int port = Convert.ToInt32(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_RELAY_PORT"));
		TcpListener l = new TcpListener(IPAddress.Loopback, port);
		l.Start();
		Console.WriteLine("relay on 127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port);
		while (true)
		{
			TcpClient c = l.AcceptTcpClient();
			new Thread(() => serve(c)) { IsBackground = true }.Start();
		}
	}

	static void serve(TcpClient c)
	{
		Player p = new Player();
		NetworkStream s = c.GetStream();
		p.w = new StreamWriter(s) { AutoFlush = true, NewLine = "\n" };
		StreamReader r = new StreamReader(s);
		try
		{
			string line;
			while ((line = r.ReadLine()) != null)
				lock (lk) handle(p, line);
		}
		catch (IOException) {}
		lock (lk)
		{
			leave(p);
			players.Remove(p);
			invites.RemoveAll(i => i.to == p);
		}
		c.Close();
	}

	static void handle(Player p, string line)
	{
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? "" : line.Substring(sp + 1);
		string[] a = arg.Split(' ');
		long ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		switch (cmd)
		{
		case "HELLO":
			p.id = a[0];
			p.name = rest(arg);
			players.Add(p);
			break;
		case "AUTO":
			leave(p);
			p.send("_onMultRoomCreated " + a[0] + D + a[1] + D + ms);
			Player q = players.Find(o => o != p && o.kind == arg);
			if (q == null) { p.kind = arg; break; }
			q.kind = null;
			pair(q, p, a[0] + D + a[1], a[0] + D + a[1]);
			break;
		case "MSG":
			if (p.peer != null) p.peer.send("_onMultRealTimeMessageReceived " + rest(arg));
			break;
		case "LEAVE":
			leave(p);
			p.send("_onMultRoomDisconnected ");
			break;
		case "INVITE":
			leave(p);
			p.send("_onMultRoomCreated -1" + D + "0" + D + ms);
			foreach (Player o in players.FindAll(o => o != p && (arg == "" || o.id == arg)))
			{
				Invite i = new Invite { id = "inv" + (++invNum), from = p, to = o };
				invites.Add(i);
				sendInvite(i);
			}
			break;
		case "INVITES":
			invites.FindAll(i => i.to == p).ForEach(sendInvite);
			break;
		case "ACCEPT":
		case "DISMISS":
			Invite inv = invites.Find(i => i.id == arg && i.to == p);
			if (inv == null) break;
			invites.Remove(inv);
			if (cmd == "ACCEPT")
			{
				leave(p);
				invites.RemoveAll(i => i.from == inv.from);
				pair(inv.from, p, "-1" + D + "0", "-2" + D + "0");
			}
			else if (!invites.Exists(i => i.from == inv.from))
				inv.from.send("_onMultRoomDisconnected ");
			break;
		}
	}

	// What follows the first word; the name may hold spaces, a message anything but a line break.
	static string rest(string arg)
	{
		int sp = arg.IndexOf(' ');
		return sp < 0 ? "" : arg.Substring(sp + 1);
	}

	static void sendInvite(Invite i)
	{
		i.to.send("_onMultInvitationReceived " + i.from.id + D + i.from.name + D + D + D + i.id);
	}

	/// <summary>
	/// Pairs exactly two players; Google Play real-time rooms could hold up to eight participants.
	/// </summary>
	static void pair(Player a, Player b, string roomA, string roomB)
	{
		a.peer = b;
		b.peer = a;
		a.send("_onMultOppLoaded " + b.id + " " + b.name);
		b.send("_onMultOppLoaded " + a.id + " " + a.name);
		a.send("_onMultRoomConnected " + roomA);
		b.send("_onMultRoomConnected " + roomB);
	}

	// Drops the player's waiting room and its invitations, and tells the peer it left.
	static void leave(Player p)
	{
		p.kind = null;
		invites.RemoveAll(i => i.from == p);
		if (p.peer == null) return;
		p.peer.send("_onMultRoomDisconnected ");
		p.peer.peer = null;
		p.peer = null;
	}
}
