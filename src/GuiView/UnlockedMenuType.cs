namespace GuiView
{
	/// <summary>
	/// Three menu variants numbered 0 to 2; the default value is UNLOCK.
	/// </summary>
	public enum UnlockedMenuType
	{
		UNLOCK,
		SALE,
		BUY
	}
}
