namespace GuiView
{
	/// <summary>
	/// Three window states numbered 0 to 2; the default value is SHOW_FIRST_INFO.
	/// </summary>
	public enum WaitOpponentWndState
	{
		SHOW_FIRST_INFO,
		SHOW_LEAVE_ROOM,
		SHOW_PREPARE
	}
}
