namespace Phys
{
	/// <summary>
	/// Collision kinds numbered 1 to 5; the default value 0 matches no member.
	/// </summary>
	public enum CollisionType
	{
		COLLISION_NONE = 1,
		COLLISION_NORMAL = 2,
		COLLISION_NEAR = 3,
		COLLISION_OUT = 4,
		COLLISION_STOP = 5
	}
}
