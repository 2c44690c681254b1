namespace Game
{
	/// <summary>
	/// Callback that receives one string message and returns nothing.
	/// </summary>
	public delegate void MsgCallback(string _str);
}
