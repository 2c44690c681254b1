// Stand-in for the Java class com.renvoto.fb.FbPlus (Facebook): signs the local player
// (GAME_PLAYER_ID/GAME_PLAYER_NAME) in and out, answers profiles and photos, and a share dialog
// prints the post and reports it posted.
using System;

namespace JavaSide
{
	public class FbPlus
	{
		static readonly FbPlus instance = new FbPlus();
		public static FbPlus getDebug() { return instance; }
		public static FbPlus getRelease() { return instance; }

		readonly Auth auth = new Auth();
		readonly Misc misc = new Misc();
		public Auth getAuth() { return auth; }
		public Misc getMisc() { return misc; }

		public class Auth
		{
			public void signIn() { Java.sendMessage(Java.FBPLUS, "_onSignInSucc", string.Empty); }
			public void signOut() { Java.sendMessage(Java.FBPLUS, "_onSignOut", string.Empty); }
		}

		public class Misc
		{
			public void presentShareDialog(string name, string caption, string description, string link)
			{
				Console.WriteLine("Facebook share: " + name + " | " + caption + " | " + description + " | " + link);
				Java.sendMessage(Java.FBPLUS, "_onSharePostPerformed", string.Empty);
			}

			public void loadViewerProfile(string profileId, string profileAlias) { profileLoaded(profileId, profileAlias, Java.playerId); }
			public void loadUserProfile(string profileId, string profileAlias) { profileLoaded(profileId, profileAlias, profileId); }

			// id, alias, full name, locale, page url, gender, network id
			void profileLoaded(string profileId, string profileAlias, string id)
			{
				Java.sendMessage(Java.FBPLUS, "_onUserProfileLoaded", Java.join(profileId, profileAlias, GamePlus.Leaderboards.nameOf(id), Java.language, string.Empty, string.Empty, id));
			}

			public void loadUserPhoto(string profileId, string profileAlias, string fbId, int size) { Java.savePhoto(profileId, profileAlias); }
		}
	}
}
