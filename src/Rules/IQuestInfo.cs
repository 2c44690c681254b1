using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который управляет информацией для отображения наборов выполнения заданий.
 * \~Class which controls the information for display selections of tasks.
 */
	public abstract class IQuestInfo: Framework.EventDispatcher
	{

		/// <summary>
		/// Base for the task-progress display; subclasses publish EventQuestInfo from startGame and
		/// after each move.
		/// </summary>
		protected IQuestInfo()
		{
		}

		/// <summary>
		/// Receives solid and stripe counts with the target; only the 8-ball display overrides it.
		/// </summary>
		public virtual void finalize(int _solid, int _stripe, int _wanted)
		{}

		public virtual void destroy()
		{}

		public abstract void moveFinish();
		public abstract void startGame();
	}
}
