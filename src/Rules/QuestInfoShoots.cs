using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который управляет информацией для отображения наборов заданий на количество выполненных выстрелов.
 * \~Class, which manages information to display the task sets for the number of shots made.
 */
	public class QuestInfoShoots : IQuestInfo
	{
		/// <summary>
		/// Supplies the shot limit and the remaining shots.
		/// </summary>
		private TotalMoveLimit moveLimit;

		/**
		* \brief Конструктор.
		* \param[in] _moveLimit Объект, считающий количество сделанных ударов.
		* \~[in] _moveLimit An object that counts the number of strikes.
		*/
		public QuestInfoShoots(TotalMoveLimit _moveLimit)
		{
			this.moveLimit = _moveLimit;
		}

		public override void startGame()
		{
			moveFinish();
		}

		/// <summary>
		/// Sends the limit and the value from getLastShoots, refreshed after each move.
		/// </summary>
		public override void moveFinish()
		{
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_SHOOTS, moveLimit.getShootLimit(), moveLimit.getLastShoots(), "", 0));
		}
	}
}
