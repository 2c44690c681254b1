using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который управляет информацией для отображения наборов заданий 8-й шар.
 * \~Class, which manages information to display a set of tasks eighth ball.
 */
	public class QuestInfo8ka : IQuestInfo
	{
		/**
		* \brief Конструктор.
		* \~Constructor.
		* \param[in] _userTablePos Положение игрока на экране (левый или правый).
		* \~[in] _userTablePos The player on the screen (left or right).
		*/
		public QuestInfo8ka(string _userTablePos)
		{
		}

		/// <summary>
		/// Starts both the solid and the stripe rows at 0 of 7, before any ball type is known.
		/// </summary>
		public override void startGame()
		{
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_8KA, 7, 0, "solid", 0));
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_8KA, 7, 0, "stripe", 0));
		}

		public override void moveFinish()
		{}

		/// <summary>
		/// Both rows share the same _wanted target and differ only in the count shown.
		/// </summary>
		public override void finalize(int _solid, int _stripe, int _wanted)
		{
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_8KA, _wanted, _solid, "solid", 0));
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_8KA, _wanted, _stripe, "stripe", 0));
		}
	}
}
