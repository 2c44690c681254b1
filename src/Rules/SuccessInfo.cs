using System.Collections.Generic;

namespace Rules
{
	/*!
 * \brief Контейнер с результатом расчета очков в определенном виде игры.
 * \~Container with the result of the calculation points in a specific type of the game.
 */
	public class SuccessInfo
	{
		/*! 
	 * \brief Попадание в лузу.
	 * \~Swing at pocket.
	*/
		public SuccessState res;
		/*! 
	 * \brief Словарь с информацией о номере упавшего шара и его типе.
	 * \~Dictionary with information about the number of the fallen ball and its type.
	 */
		public Dictionary<int, string> balls;

		/**
	 * \brief Конструктор.
	 * \~Constructor.
	 * \param[in] _res Попадание в лузу.
	 * \param[in] _balls Словарь с информацией о номере упавшего шара и его типе.
	 * \~[in] _res Swing at pocket.
	 * \~[in] _balls Dictionary with information about the number of the fallen ball and its type.
	 */
		public SuccessInfo(SuccessState _res, Dictionary<int, string> _balls)
		{
			// balls may be null, as for NONE results and some wins; readers must check it.
			this.res = _res;
			this.balls = _balls;
		}
	}
}
