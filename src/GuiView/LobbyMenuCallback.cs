namespace GuiView
{
	/// <summary>
	/// Parameterless callback with no result.
	/// </summary>
	public delegate void LobbyMenuCallback();
}
