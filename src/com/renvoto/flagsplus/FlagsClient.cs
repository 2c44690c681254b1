namespace com.renvoto.flagsplus
{
	/// <summary>
	/// Notified with the new flag string when the viewer's flag changes.
	/// </summary>
	public interface FlagsClient
	{
		void onVwrFlagChanged(string newFlag);
	}

}
