using Phys;
using Interaction;
using UnityEngine;

namespace Rules
{
	/*!
* \brief \~english Controller that starts to specific point and provides it.
* \~russian Контроллер, которые запускает в конкретную точку и вручает его.
* \~
*/
	public class PlacerStart: IStartController
	{
		// ! \~english Controller \~russian Контроллер
		private IController ctrl;

		private BallType ballType;
		/// <summary>
		/// When true and the player is on the black ball, a pocket must be chosen before the shot.
		/// </summary>
		private bool needPocket4Black;

		public PlacerStart(IController _ctrl, bool _needPocket4Black = false)
		{
			ctrl = _ctrl;
			this.needPocket4Black = _needPocket4Black;
		}

		public void replaceCtrl(IController _ctrl)
		{
			this.ctrl = _ctrl;
		}

		/// <summary>
		/// At the start the cue ball may be placed anywhere on the field, and no pocket choice is
		/// asked for.
		/// </summary>
		public void startGame()
		{
			ctrl.attachCue(0, true, false);
			ctrl.startPlaceAllField();
		}

		public void startMove_startController()
		{
			// A pocket is asked for only on the black ball, and only if the constructor enabled
			// it.
			bool needPocket = (ballType == BallType.BALL_BLACK && needPocket4Black);
			if (needPocket)
			{
				ctrl.selectPocket();
			}
			ctrl.attachCue(0, true, needPocket);

			// Placement on the whole field is offered before every shot, not only after a foul.
			ctrl.startPlaceAllField();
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
