using Interaction;

namespace Rules
{
	/// <summary>
	/// Start controller that swaps its IController, starts the game and a move, takes a BallType
	/// and can be destroyed.
	/// </summary>
	public interface IStartController
	{
		void replaceCtrl(IController _ctrl);
		void startGame();
		void startMove_startController();
		void setBallType(BallType _ballType);
		void destroy();
	}
}
