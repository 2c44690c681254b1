/*
 * Three global kinds for Achive, with NONE as zero and the rest one and two.
 */
namespace Achive
{
	public enum AchiveGlobalType
	{
		ACHIVE_GLOBAL_NONE = 0,
		ACHIVE_GLOBAL_GAME,
		ACHIVE_GLOBAL_ONLY
	}
}
