/*
 * Returns an adjusted list position for a touch end, given the current position and a direction
 * integer.
 */
namespace Framework
{
	public interface IListPosModifier
	{
		float modifyTouchEnd(float _fPos, int _dir);
	}
}
