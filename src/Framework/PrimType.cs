namespace Framework
{
    /// <summary>
    /// Four primitive kinds numbered 0 to 3; the default value is DOT.
    /// </summary>
    public enum PrimType
    {
		DOT,
		CIRCLE,
		CIRCLE_CROSSED,
		CIRCLE_PREDICT
    }
}
