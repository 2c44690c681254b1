namespace GuiView
{
	/// <summary>
	/// Four tip sides numbered 0 to 3, clockwise from top to left.
	/// </summary>
	public enum TipType
	{
		TIP_TOP,
		TIP_RIGHT,
		TIP_DOWN,
		TIP_LEFT,
	}
}
