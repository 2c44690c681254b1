namespace GuiView
{
	/// <summary>
	/// Three display contexts numbered 0 to 2; the default value is START_INFO.
	/// </summary>
	public enum DisplayAcniveContext
	{
		START_INFO,
		MENU_FAIL,
		MENU_WIN
	}
}
