using com.renvoto.social.impl;

namespace com.renvoto.fbplus
{
	/// <summary>
	/// Social provider with sign-in state, sign-in, sign-out and a share dialog taking name,
	/// caption, description and link.
	/// </summary>
	public interface IFbPlus : ISocialProvider
	{
		bool isSignedIn();
		void signIn();
		void signOut();
		void presentShareDialog(string name, string caption, string description, string link);
	}
}
