namespace Framework
{
    /// <summary>
    /// Each state is its own bit (1, 2, 4, 8), so states can be OR-ed together into one byte.
    /// </summary>
    public enum TOUCH_STATE : byte
    {
		TOUCH_BEGINS = 1 << 0,
		TOUCH_MOVED = 1 << 1,
		TOUCH_ENDS = 1 << 2,
		TOUCH_STATIONARY = 1 << 3
    }
}
