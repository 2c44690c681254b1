using System;
using System.Collections.Generic;
using System.IO;
using Bill.Game;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// Saved values through Store and the game's codecs, in the run's PlayerPrefs folder under keys
/// the game does not use; and network commands through Codec.
/// </summary>
public class StorageTests
{
	public StorageTests()
	{
		if (Environment.GetEnvironmentVariable("GAME_DATA_DIR") == null)
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "testsa-" + Guid.NewGuid()));
	}

	[Fact]
	public void SavedValuesAreEncodedAndComeBackAfterRestart()
	{
		Store.get().setInt("test.int", 42);
		Store.get().setLong("test.long", -5000000000L);
		Store.get().setString("test.string", "Ünï 1");
		Assert.NotEqual("42", PlayerPrefs.GetString("test.int", null));
		Assert.NotEqual("Ünï 1", PlayerPrefs.GetString("test.string", null));
		PlayerPrefs.reload();
		Assert.Equal(42, Store.get().getInt("test.int", -7));
		Assert.Equal(-5000000000L, Store.get().getLong("test.long", -7));
		Assert.Equal("Ünï 1", Store.get().getString("test.string"));
	}

	[Fact]
	public void UnreadableValueGivesTheDefault()
	{
		Store.get().setInt("test.tampered", 42);
		string raw = PlayerPrefs.GetString("test.tampered", null);
		PlayerPrefs.SetString("test.tampered", (raw[0] == 'a' ? "b" : "a") + raw.Substring(1));
		Assert.Equal(-7, Store.get().getInt("test.tampered", -7));
		PlayerPrefs.SetString("test.tampered", raw.Substring(0, 3));
		Assert.Equal(-7, Store.get().getInt("test.tampered", -7));
		Assert.Equal(-7, Store.get().getInt("test.missing", -7));
	}

	/// The decoder reads a two-byte length first, so the client's leading "b" is left out.
	static List<CmdANetCmd> receive(Codec _codec, byte[] _sent, int _from, int _count)
	{
		List<CmdANetCmd> cmdz = new List<CmdANetCmd>();
		Array.Copy(_sent, _from, _codec.buffer, 0, _count);
		_codec.decode(_count, cmdz);
		return cmdz;
	}

	[Fact]
	public void NetCommandRoundTripsAndConnectChangesTheKey()
	{
		Codec codec = new Codec();
		JSONObject connect = new JSONObject();
		connect.AddField("a", "connect");
		connect.AddField("r", 1);
		connect.AddField("sig", "s1g");
		byte[] sent = Codec.encode(connect.ToString());
		Assert.DoesNotContain((byte)'{', sent);

		CmdNNetCmdReceived got = (CmdNNetCmdReceived)Assert.Single(receive(codec, sent, 1, sent.Length - 1));
		Assert.Equal(connect.ToString(), got.strCmd());
		Assert.Equal("s1g", got.getCmd()["sig"].str);

		Assert.NotEqual(sent, Codec.encode(connect.ToString()));
		byte[] move = Codec.encode("{\"a\":\"move\",\"x\":12}");
		Assert.Empty(receive(codec, move, 1, 5));
		got = (CmdNNetCmdReceived)Assert.Single(receive(codec, move, 6, move.Length - 6));
		Assert.Equal(12, got.getCmd()["x"].n);
	}
}
