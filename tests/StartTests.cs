/*
 * Runs the game host as a child process on a script of taps, drags, key presses, frame waits and
 * dumps, then parses its output into one Shot per dump and asserts on object paths, rects and
 * texts. Each test gets a new data folder from freshDir, or one that returningPlayerDir seeds with
 * a rank and balances through the game's own storage before the host starts. The tap points below
 * are given in the 1280x720 layout named in their comment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Bill.Game;
using UnityEngine;
using Xunit;

/// <summary>
/// Starting the game the way the host does: the host runs as a child process on a
/// command script in a data folder of its own, and each test reads the screens it dumps.
/// </summary>
public class StartTests
{
	// Screen points (pixels from the bottom left, 1280x720) of the buttons the scripts tap.
	const string GO = "1120 94", SOUND = "1262 275", MODE1 = "448 427", PLAY = "1140 48";
	/// <summary>
	/// Swiping left drags right to left across the lobby and shows the next location; swiping right
	/// brings back the first.
	/// </summary>
	const string SWIPE_LEFT = "drag 900 400 300 400 10", SWIPE_RIGHT = "drag 300 400 900 400 10";

	/// One dump of the host: each listed object's path with its rect and text (null when none).
	class Shot
	{
		/// <summary>
		/// Each entry holds the object path, the last four numbers of its dump line as the rect,
		/// and the quoted text, or null when the line has none.
		/// </summary>
		public readonly List<(string path, float[] rect, string text)> lines = new List<(string, float[], string)>();
		public bool has(string _prefix) { return lines.Any(l => l.path.StartsWith(_prefix)); }
		/// <summary>
		/// FirstOrDefault gives the default tuple for a missing path, so text returns null there,
		/// while width uses First and throws; rect[2] is the third of the four numbers.
		/// </summary>
		public string text(string _path) { return lines.FirstOrDefault(l => l.path == _path).text; }
		public float width(string _path) { return lines.First(l => l.path == _path).rect[2]; }
	}

	/// <summary>
	/// Only a line starting "# frame" opens a new Shot; lines before the first marker and lines of
	/// one character or less are skipped.
	/// </summary>
	static List<Shot> shots(string _output)
	{
		List<Shot> res = new List<Shot>();
		Shot cur = null;
		foreach (string line in _output.Split('\n'))
		{
			if (line.StartsWith("# frame")) res.Add(cur = new Shot());
			else if (cur != null && line.Length > 1)
			{
				// The text starts after the first space and quote, and the last character, the
				// closing quote, is dropped: for a/b 0 0 10 5 "Hi" q is 12 and Substring(14, 2)
				// gives Hi.
				int q = line.IndexOf(" \"");
				string text = q < 0 ? null : line.Substring(q + 2, line.Length - q - 3).Replace("\\n", "\n").Replace("\\\"", "\"").Replace("\\\\", "\\");
				// The last four words parse with the invariant culture, so the decimal point reads
				// the same in any locale, and the rest joins back with spaces as the path: a/b 0 0
				// 10 5 gives path a/b and rect 0, 0, 10, 5.
				string[] w = (q < 0 ? line : line.Substring(0, q)).Split(' ');
				float[] rect = w.Skip(w.Length - 4).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				cur.lines.Add((string.Join(" ", w.Take(w.Length - 4)), rect, text));
			}
		}
		return res;
	}

	static string freshDir()
	{
		// The "N" format gives 32 hex digits without hyphens, so every call gets a folder of its
		// own under the harness data folder.
		string dir = Path.Combine(Harness.dataDir, "start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// A fresh data folder holding a returning player's rank and balances, saved as the game saves
	/// them: through its storage, under its rank key and the billing plugin's currency keys.
	static string returningPlayerDir(string _rank, long _cash, long _gold)
	{
		string dir = freshDir();
		// PlayerPrefs is pointed at the new folder only for these writes; the finally block
		// restores the old variable and reloads, so the test process's own store comes back even
		// if a write throws.
		string gameDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		try {
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			PlayerPrefs.reload();
			MyPlayerPrefsCrypo store = new MyPlayerPrefsCrypo();
			store.setString("rn" + Config.getValue<string>("PLAYER_PREFS_RANK"), _rank);
			store.setLong("unibill.currency.csh", _cash);
			store.setLong("unibill.currency.gld", _gold);
		}
		finally {
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", gameDir);
			PlayerPrefs.reload();
		}
		return dir;
	}

	[Fact]
	public void LoadingScreenShowsATipAndGrowingProgressThenTheMainSceneStarts()
	{
		// Five dumps: after the first frame, after each of three single frames, then after 20
		// more; the middle three give the progress bar width, which must grow strictly.
		List<Shot> s = shots(Harness.host(freshDir(), "dump\nframes 1\ndump\nframes 1\ndump\nframes 1\ndump\nframes 20\ndump"));

		Assert.False(string.IsNullOrEmpty(s[0].text("tfTip")));
		Assert.False(s[0].has("_root"));
		float[] bar = s.Skip(1).Take(3).Select(x => x.width("GUI.DrawTexture/")).ToArray();
		Assert.True(bar[0] > 0 && bar[0] < bar[1] && bar[1] < bar[2], "progress " + string.Join(", ", bar));
		Assert.True(s[4].has("_root/"));
		Assert.False(s[4].has("tfTip") || s[4].has("GUI.DrawTexture/"));
	}

	[Fact]
	public void NewPlayerLandsInTheTutorialGameReturningPlayerOnTheStartScreenWithRankAndMoney()
	{
		// A folder with no saved rank starts the tutorial game, recognised by the text
		// Position_0_0_1.
		Shot fresh = shots(Harness.host(freshDir(), "frames 30\ndump"))[0];
		Assert.Contains(fresh.lines, l => l.path.StartsWith("_root/GameScreen/") && l.text == "Position_0_0_1");
		Assert.False(fresh.has("_root/StartScreen/"));

		Shot back = shots(Harness.host(returningPlayerDir("2.1", 700, 56), "frames 100\ndump"))[0];
		Assert.True(back.has("_root/StartScreen/DownBar/"));
		Assert.False(back.has("_root/GameScreen/"));
		Assert.Equal("Rank 2", back.text("_root/TopBar/RankWnd/tfRank"));
		Assert.Equal("700", back.text("_root/TopBar/CashWnd/cashTf"));
		Assert.Equal("56", back.text("_root/TopBar/CashWnd/goldTf"));
	}

	[Fact]
	public void GoOpensTheLobbyWhereLocationsSwipeModesShowTheirTermsAndPlayStartsOne()
	{
		// Four dumps: the lobby after GO, after the left swipe, after swiping back and tapping the
		// first mode, and after PLAY.
		List<Shot> s = shots(Harness.host(returningPlayerDir("2.1", 0, 0), "frames 30\ntap " + GO + "\nframes 20\ndump\n"
			+ SWIPE_LEFT + "\nframes 30\ndump\n" + SWIPE_RIGHT + "\nframes 30\ntap " + MODE1 + "\nframes 10\ndump\n"
			+ "tap " + PLAY + "\nframes 30\ndump"));
		const string panel = "_root/LobbyScreen2/RModePanel/", loc = "_root/LobbyScreen2/LocShow/tfLocName";

		Assert.False(s[0].has("_root/StartScreen/"));
		Assert.Equal("Bar 1", s[0].text(loc));
		Assert.Equal("Positions", s[0].text(panel + "tfTitle"));

		// Bar 2 opens at rank 4: its panel keeps only that note.
		Assert.Equal("Bar 2", s[1].text(loc));
		Assert.False(s[1].has(panel + "tfTitle") || s[1].has(panel + "tfRewardVal") || s[1].has(panel + "ButPlay"));
		Assert.Equal("Opens at rank 4", s[1].text(panel + "tfDesc"));

		Assert.Equal("Bar 1", s[2].text(loc));
		Assert.Equal("Training", s[2].text(panel + "tfTitle"));
		Assert.Equal("Practise your shots.", s[2].text(panel + "tfDesc"));
		Assert.Equal("80", s[2].text(panel + "tfRewardVal"));

		Assert.False(s[3].has("_root/LobbyScreen2/"));
		Assert.Contains(s[3].lines, l => l.path == "_root/GameScreen/GameInfo/tfInfo" && l.text.StartsWith("Training"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesBackKeyWalksFromGameToLobbyToStartToTheQuitDialog()
	{
		// Six dumps: after each sound tap, in the game after GO and PLAY, then after each of three
		// Escape presses.
		List<Shot> s = shots(Harness.host(returningPlayerDir("2.1", 0, 0), "frames 30\ntap " + SOUND + "\nframes 5\ndump\n"
			+ "tap " + SOUND + "\nframes 5\ndump\ntap " + GO + "\nframes 20\ntap " + PLAY + "\nframes 30\ndump\n"
			+ "key Escape\nframes 10\ndump\nkey Escape\nframes 10\ndump\nkey Escape\nframes 10\ndump"));
		const string muted = "_root/StartScreen/ButSndWnd/fail_ico";

		Assert.True(s[0].has(muted));
		Assert.False(s[1].has(muted));
		Assert.True(s[2].has("_root/GameScreen/"));
		Assert.True(s[3].has("_root/LobbyScreen2/") && !s[3].has("_root/GameScreen/"));
		Assert.True(s[4].has("_root/StartScreen/") && !s[4].has("_root/LobbyScreen2/"));
		Assert.Equal("Quit the game?", s[5].text("_root/MenuQuitApp/tfText"));
	}
}
