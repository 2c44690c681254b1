namespace Framework
{
    /// <summary>
    /// Byte-sized list item states: PRESSED 0, DEPRESSED 1, SELECTED 2, as passed to
    /// ITouchableListItem.
    /// </summary>
    public enum ListItemState : byte
    {
		PRESSED,
		DEPRESSED,
		SELECTED
    }
}
