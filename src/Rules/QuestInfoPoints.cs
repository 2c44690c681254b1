using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который управляет информацией для отображения наборов заданий на сумму баллов.
 * \~Class, which manages information to display the task sets for the amount of points.
 */
	public class QuestInfoPoints : IQuestInfo
	{
		/// <summary>
		/// Subscribed in the constructor; destroy must run to release that subscription.
		/// </summary>
		private PointCalculation point;

		/**
		* \brief Конструктор.
		* \~Constructor.
		* \param[in] _point Объект, производящий расчет баллов.
		* \~[in] _point The object produces a calculation of points.
		*/
		public QuestInfoPoints(PointCalculation _point)
		{
			this.point = _point;
			// Events from the point calculator are passed through unchanged, so the display also
			// sees point updates made during a move.
			point.addEventListener<EventQuestInfo>(onEventQuestInfo);
		}

		public override void startGame()
		{
			moveFinish();
		}

		public override void moveFinish()
		{
			// The multiplier is sent only by this display; the others pass 0.
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_POINTS, point.getNeedPoints(), point.getPoints(), string.Empty, point.getMultiplier()));
		}

		private void onEventQuestInfo(EventQuestInfo _e)
		{
			dispatchEvent(_e);
		}

		public override void destroy()
		{
			point.removeEventListener<EventQuestInfo>(onEventQuestInfo);
		}
	}
}
