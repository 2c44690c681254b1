/*
 * Shot kinds for Achive: NONE is zero, STRONG one, WEAK two.
 */
namespace Achive
{
	public enum AchiveShootType
	{
		ACHIVE_SHOOT_NONE = 0,
		ACHIVE_SHOOT_STRONG,
		ACHIVE_SHOOT_WEAK
	}
}
