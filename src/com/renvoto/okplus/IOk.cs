/*
 * Social provider with sign-in, sign-out, viewer profile loading, message publishing and link
 * sharing with a comment.
 */
using com.renvoto.baselib.datacenter;
using com.renvoto.social.impl;

namespace com.renvoto.okplus {
	public interface IOk : ISocialProvider
	{
		void signIn();
		void signOut();

		void loadViewerProfile();

		void streamPublish(string message);

		void shareAddLink(string link, string comment);
	}
}
