// Stand-in for the Java class com.renvoto.ok.OkPlus (Odnoklassniki): signs the local player
// (GAME_PLAYER_ID/GAME_PLAYER_NAME) in and out, answers the viewer's profile, and a shared link
// prints.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace JavaSide
{
	public class OkPlus
	{
		static readonly OkPlus instance = new OkPlus();
		public static OkPlus getDebug() { return instance; }
		public static OkPlus getRelease() { return instance; }

		public void signIn() { Java.sendMessage(Java.OKPLUS, "_onSignInSucceeded", string.Empty); }
		public void signOut() { Java.sendMessage(Java.OKPLUS, "_onSignedOut", string.Empty); }

		// id, alias, profile as JSON
		public void getViewerInfo(string playerId, string playerAlias)
		{
			string json = JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "uid", Java.playerId }, { "name", Java.playerName }, { "locale", Java.language }, { "gender", string.Empty }, { "pic_1", string.Empty } });
			Java.sendMessage(Java.OKPLUS, "_onGetViewerInfo", Java.join(playerId, playerAlias, json));
		}

		public void shareAddLink(string link, string comment) { Console.WriteLine("OK share: " + comment + " | " + link); }
	}
}
