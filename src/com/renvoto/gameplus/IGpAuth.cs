namespace com.renvoto.gameplus
{
	/// <summary>
	/// Sign-in service; signIn's userInt defaults to 0, and getViewer returns an IGpPlayer.
	/// </summary>
	public interface IGpAuth : IGpService
	{
		void signIn(int userInt = 0);
		void signOut();
		bool isSignedIn();

		IGpPlayer getViewer();
	}
}
