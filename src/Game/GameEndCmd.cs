/*
 * Command objects that carry a loaded identifier with its alias, a social sign-in, and a social
 * share through the framework's command dispatch. Each init reuses the instance that
 * CmdSingleton<T>.get() returns when it is non-null, and otherwise creates one. It then overwrites
 * every field, so values from an earlier dispatch never carry over.
 */
using Game;
using Framework;
using Shared;

namespace Game
{
	public class CmdQidLoaded: CmdSingleton<CmdQidLoaded>
	{
		string qid;
		string alias;
		bool ignoreInStartScreen;
		public string getQid() { return qid; }
		public string getAlias() { return alias; }
		public bool isIgnoreInStartScreen() { return ignoreInStartScreen; }
		/// <summary>
		/// _ignoreInStartScreen defaults to false, so a caller that omits it clears an earlier true
		/// value on the reused instance.
		/// </summary>
		public static CmdQidLoaded init(string _qid, string _alias, bool _ignoreInStartScreen= false)
		{
			var cmd= CmdSingleton<CmdQidLoaded>.get()??new CmdQidLoaded();
			cmd.qid= _qid;
			cmd.alias= _alias;
			cmd.ignoreInStartScreen= _ignoreInStartScreen;
			return cmd;
		}
	}

	public class CmdSocialSignIn: CmdSingleton<CmdSocialSignIn>
	{
		int socialId;
		public int getSocialId() { return socialId; }
		public static CmdSocialSignIn init(int _socialId)
		{
			var cmd= CmdSingleton<CmdSocialSignIn>.get()??new CmdSocialSignIn();
			cmd.socialId= _socialId;
			return cmd;
		}
	}

	public class CmdSocialShare: CmdSingleton<CmdSocialShare>
	{
		int socialId;
		public int getSocialId() { return socialId; }
		public static CmdSocialShare init(int _socialId)
		{
			var cmd= CmdSingleton<CmdSocialShare>.get()??new CmdSocialShare();
			cmd.socialId= _socialId;
			return cmd;
		}
	}
}
