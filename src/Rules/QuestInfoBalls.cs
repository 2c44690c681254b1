using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который управляет информацией для отображения наборов заданий на количество забитых шаров.
 * \~Class, which manages information to display the task set the number of struck balls.
 */
	public class QuestInfoBalls : IQuestInfo
	{
		/// <summary>
		/// Supplies both the target and the current count of the assigned ball type.
		/// </summary>
		private TypeTotalInside typeBalls;

		/**
		* \brief Конструктор.
		* \~Constructor.
		* \param[in] _typeBalls Объект, считающий забитые шары определенного типа.
		* \param[in] _userTablePos Положение игрока на экране (левый или правый).
		* \~[in] _typeBalls A counter of struck balls of certain type.
		* \~[in] _userTablePos The player on the screen (left or right).
		*/
		public QuestInfoBalls(TypeTotalInside _typeBalls, string _userTablePos)
		{
			this.typeBalls = _typeBalls;
		}

		/// <summary>
		/// The opening display is the same as after a move, so at the start it shows the current
		/// count against the target.
		/// </summary>
		public override void startGame()
		{
			moveFinish();
		}

		public override void moveFinish()
		{
			// The string field is left empty, so this display is not tied to a table side.
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_BALLS, typeBalls.getNeedBalls(), typeBalls.getInsideBalls(), string.Empty, 0));
		}
	}
}
