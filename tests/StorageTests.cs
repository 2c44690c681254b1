/*
 * Writes an int, a long and a string through Store, checks PlayerPrefs holds something other than
 * the plain value, reloads from disk and reads them back unchanged.
 */
using Bill.Game;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// Saved values through Store and the game's codecs, in the run's PlayerPrefs folder under keys
/// the game does not use.
/// </summary>
public class StorageTests
{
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
		// The first character becomes 'a' or 'b', whichever differs, then the value is cut to
		// three characters; both, like a key never written, must read as the default -7.
		PlayerPrefs.SetString("test.tampered", (raw[0] == 'a' ? "b" : "a") + raw.Substring(1));
		Assert.Equal(-7, Store.get().getInt("test.tampered", -7));
		PlayerPrefs.SetString("test.tampered", raw.Substring(0, 3));
		Assert.Equal(-7, Store.get().getInt("test.tampered", -7));
		Assert.Equal(-7, Store.get().getInt("test.missing", -7));
	}
}
