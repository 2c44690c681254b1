// Stand-in for the Java class com.renvoto.game.GamePlus (Google Play games services): sign-in of
// one local player named by GAME_PLAYER_ID/GAME_PLAYER_NAME, player profiles and photos,
// leaderboards and achievements kept in files under the data folder, and cloud save.
// Real-time multiplayer (getGameServices) is in GameServices.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JavaSide
{
	public class GamePlus
	{
		static readonly GamePlus instance = new GamePlus();
		public static GamePlus getDebug() { return instance; }
		public static GamePlus getRelease() { return instance; }

		readonly Auth auth = new Auth();
		readonly Misc misc = new Misc();
		readonly GameServices gameServices = new GameServices();
		readonly Leaderboards leaderboards = new Leaderboards();
		readonly Achievements achievements = new Achievements();
		readonly CloudSave cloudSave = new CloudSave();

		public Auth getAuthService() { return auth; }
		public Misc getMiscService() { return misc; }
		public GameServices getGameServices() { return gameServices; }
		public Leaderboards getLeaderboards() { return leaderboards; }
		public Achievements getAchievements() { return achievements; }
		public CloudSave getCloudSave() { return cloudSave; }

		public static bool signedIn;

		public class Auth
		{
			public void signIn()
			{
				signedIn = true;
				// As on a device, rooms and invitations reach a signed-in player.
				RelayClient.connect();
				// id, name, photo, language
				Java.sendMessage(Java.GAMEPLUS, "_onAuthSignInSucceeded", Java.join(Java.playerId, Java.playerName, string.Empty, Java.language));
			}
			public void signOut()
			{
				signedIn = false;
				Java.sendMessage(Java.GAMEPLUS, "_onAuthSignedOut", string.Empty);
			}
			public int isSignedIn() { return signedIn ? 1 : 0; }
		}

		public class Misc
		{
			public void loadCurrentPlayer(string playerId, string playerAlias) { playerLoaded(playerId, playerAlias, Java.playerId); }
			public void loadPlayer(string playerId, string playerAlias) { playerLoaded(playerId, playerAlias, playerId); }

			// id, file name (alias), name, small photo, big photo, player id
			void playerLoaded(string dataId, string alias, string id)
			{
				Java.sendMessage(Java.GAMEPLUS, "_onMiscPlayerLoaded", Java.join(dataId, alias, Leaderboards.nameOf(id), string.Empty, string.Empty, id));
			}

			public void loadImageFromUri(string playerId, string playerAlias, string uri) { Java.savePhoto(playerId, playerAlias); }

			public void loadImage(string imageId, string imageFileName, string url, int flags)
			{
				Java.writeBlankImage(Java.dataFile(imageFileName));
				Java.sendMessage(Java.GAMEPLUS, "_onMiscImageLoaded", Java.join(imageId, imageFileName));
			}
		}

		/// Each board is a file leaderboardN.txt: one line per player (id, name, best score, time, tag), tab-separated.
		public class Leaderboards
		{
			class Entry { public string id, name, tag; public long score, millis; }

			static string file(int board) { return Java.dataFile("leaderboard" + board + ".txt"); }

			static List<Entry> read(int board) { return read(file(board)); }
			static List<Entry> read(string path)
			{
				List<Entry> l = new List<Entry>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] f = line.Split('\t');
						if (f.Length == 5)
							l.Add(new Entry { id = f[0], name = f[1], score = long.Parse(f[2]), millis = long.Parse(f[3]), tag = f[4] });
					}
				// Rank order: higher score first, the earlier of equal scores first.
				return l.OrderByDescending(e => e.score).ThenBy(e => e.millis).ToList();
			}

			/// A player's name as the boards hold it; the local player's from the setting, a peer's from the relay.
			public static string nameOf(string id)
			{
				if (id == Java.playerId) return Java.playerName;
				string name;
				if (RelayClient.peerNames.TryGetValue(id, out name)) return name;
				foreach (string path in Directory.GetFiles(Java.dataDir, "leaderboard*.txt"))
					foreach (Entry e in read(path))
						if (e.id == id) return e.name;
				return id;
			}

			/// Keeps the player's best score, as the service does.
			public void submitScore(int board, long score, string tag)
			{
				List<Entry> l = read(board);
				Entry e = l.Find(x => x.id == Java.playerId);
				if (e != null && e.score >= score) return;
				if (e == null) l.Add(e = new Entry { id = Java.playerId });
				e.name = Java.playerName;
				e.score = score;
				e.tag = tag;
				e.millis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				File.WriteAllLines(file(board), l.Select(x => string.Join("\t", x.id, x.name, x.score, x.millis, x.tag)));
			}

			public void displayLeaderboard(int board)
			{
				Console.WriteLine("Leaderboard " + board + ":");
				int rank = 0;
				foreach (Entry e in read(board))
					Console.WriteLine("  " + (++rank) + ". " + e.name + " " + e.score);
			}

			/// kind 1: the top page; kind 2: the page around the viewer. Answered to a signed-in player as Beg, one line per score, End.
			public void loadScoresPage(int board, int scope, int kind, int pageSize, int customInt)
			{
				if (!signedIn) return;
				List<Entry> l = read(board);
				int vwr = l.FindIndex(x => x.id == Java.playerId);
				int first = kind == 2 && vwr >= 0 ? Math.Max(0, Math.Min(vwr - pageSize / 2, l.Count - pageSize)) : 0;

				Java.sendMessage(Java.GAMEPLUS, "_onLeadScoresPageLoadedBeg", vwr < 0
					? Java.join(board, scope, customInt, l.Count, 0)
					: Java.join(board, scope, customInt, l.Count, 1, vwr + 1, l[vwr].score, l[vwr].tag));
				for (int i = first; i < l.Count && i < first + pageSize; i++)
					// id, name, photo, nick, rank, score, time, tag
					Java.sendMessage(Java.GAMEPLUS, "_onLeadScoreLoaded", Java.join(l[i].id, l[i].name, string.Empty, l[i].name, i + 1, l[i].score, l[i].millis, l[i].tag));
				Java.sendMessage(Java.GAMEPLUS, "_onLeadScoresPageLoadedEnd", string.Empty);
			}
			public void loadScoresPage(int board, int scope, int kind, int pageSize) { loadScoresPage(board, scope, kind, pageSize, 0); }
		}

		/// achievements.txt: one line per achievement index (index, steps, state), tab-separated.
		public class Achievements
		{
			static string file { get { return Java.dataFile("achievements.txt"); } }

			static SortedDictionary<int, string[]> read()
			{
				SortedDictionary<int, string[]> d = new SortedDictionary<int, string[]>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] f = line.Split('\t');
						if (f.Length == 3) d[int.Parse(f[0])] = f;
					}
				return d;
			}

			static void update(int index, int addSteps, string state)
			{
				SortedDictionary<int, string[]> d = read();
				string[] f;
				if (!d.TryGetValue(index, out f)) d[index] = f = new string[] { index.ToString(), "0", "hidden" };
				f[1] = (int.Parse(f[1]) + addSteps).ToString();
				if (state != null && f[2] != "unlocked") f[2] = state;
				File.WriteAllLines(file, d.Values.Select(x => string.Join("\t", x)));
			}

			public void incrementAchievement(int index, int steps) { update(index, steps, "revealed"); }
			public void setAchievementCompleted(int index) { update(index, 0, "unlocked"); }
			public void unhideAchievement(int index) { update(index, 0, "revealed"); }

			public void displayAchievements()
			{
				Console.WriteLine("Achievements:");
				foreach (string[] f in read().Values)
					Console.WriteLine("  " + f[0] + ": " + f[1] + " steps, " + f[2]);
			}
		}

		/// cloudsaveN.txt holds the state saved under key N.
		public class CloudSave
		{
			public void loadState(int key)
			{
				string f = Java.dataFile("cloudsave" + key + ".txt");
				Java.sendMessage(Java.GAMEPLUS, "_onCloudStateLoaded", File.Exists(f) ? File.ReadAllText(f) : string.Empty);
			}
			public void updateState(int key, string state) { File.WriteAllText(Java.dataFile("cloudsave" + key + ".txt"), state); }
		}
	}
}
