using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который управляет информацией для отображения наборов заданий в VS.
 * \~Class, which manages information to display task sets in VS.
 */
	public class QuestInfoVs : IQuestInfo
	{
		/// <summary>
		/// Counts pocketed balls toward a shared target for the head-to-head display.
		/// </summary>
		private TotalInside typeBalls;
		private string userTablePos;

		/**
		* \brief Конструктор.
		* \~Constructor.
		* \param[in] _typeBalls Объект, считающий очки.
		* \param[in] _userTablePos Положение игрока на экране (левый или правый).
		* \~[in] _typeBalls Points calculator.
		* \~[in] _userTablePos The player on the screen (left or right).
		*/
		public QuestInfoVs(TotalInside _typeBalls, string _userTablePos)
		{
			this.typeBalls = _typeBalls;
			this.userTablePos = _userTablePos;
		}

		/// <summary>
		/// Both sides start at 0 of the same target, whatever side this player has.
		/// </summary>
		public override void startGame()
		{
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_VS, typeBalls.getNeedBalls(), 0, "left", 0));
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_VS, typeBalls.getNeedBalls(), 0, "right", 0));
		}

		public override void moveFinish()
		{
			// After a move, only this player's side is updated, using the side label given to the
			// constructor.
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_VS, typeBalls.getNeedBalls(), typeBalls.getInsideBalls(), userTablePos, 0));
		}
	}
}
