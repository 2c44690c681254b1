namespace Rules
{
	/// <summary>
	/// Per-move hooks moveStart and moveFinish, the latter returning a SuccessInfo, plus a ball
	/// type setter and teardown.
	/// </summary>
	public interface ISuccessCase
	{
		void moveStart();
		SuccessInfo moveFinish();
		void setBallType(BallType _type);
		void endFirstMoveSuccess();
		void destroy();
	}
}
