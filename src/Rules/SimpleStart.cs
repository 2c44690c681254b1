/*
 * Attaches the cue to ball 0 at game start and at each move start, and asks for a pocket first
 * when black is assigned.
 */
using Phys;
using Interaction;
using UnityEngine;

namespace Rules
{
	/*!
* \brief \~english Simple controller, build in start position.
* \~russian Простой контроллер, стартующий из начальной точки.
* \~
*/
	public class SimpleStart: IStartController
	{
		private IController ctrl;
		private BallType ballType;
		private bool needPocket4Black;

		public SimpleStart(IController _ctrl, bool _needPocket4Black = false)
		{
			ctrl = _ctrl;
			this.needPocket4Black = _needPocket4Black;
		}

		public void replaceCtrl(IController _ctrl)
		{
			this.ctrl = _ctrl;
		}

		public void startGame()
		{
			ctrl.attachCue(0, false, false);
		}

		public void startMove_startController()
		{
			// True only when setBallType last gave black and the constructor flag is set; the same
			// value is passed as attachCue's third argument.
			bool needPocket = (ballType == BallType.BALL_BLACK && needPocket4Black);
			if (needPocket)
			{
				ctrl.selectPocket();
			}
			ctrl.attachCue(0, false, needPocket);
		}

		public void setBallType(BallType _ballType)
		{
			ballType = _ballType;
		}

		public void destroy()
		{
			ctrl = null;
		}
	}
}
