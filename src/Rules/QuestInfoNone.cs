using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который управляет информацией для отображения наборов заданий без правил.
 * \~Class, which manages information to display the task set without rules.
 */
	public class QuestInfoNone : IQuestInfo
	{
		/// <summary>
		/// Used for modes without a task; it sends one empty status at the start and nothing
		/// afterwards.
		/// </summary>
		public QuestInfoNone()
		{}

		public override void startGame()
		{
			// Target and count are zero, so the display has nothing to track.
			dispatchEvent(new EventQuestInfo(QuestInfoType.STATE_NONE, 0, 0, string.Empty, 0));
		}

		public override void moveFinish()
		{}
	}
}
