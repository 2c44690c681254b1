namespace Game
{
	/// <summary>
	/// ONLINE_8KA is implicitly 0 and ONLINE_1P1 is explicitly 5.
	/// </summary>
	public enum RoomSocket
	{
		ONLINE_8KA,
		ONLINE_1P1 = 5,
	}
}
