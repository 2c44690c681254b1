using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Интерфейс игроя, который отвечает за присваивание типа шаров игрокам.
 * \~The interface of the player who is responsible for assigning the type of balls to players.
 */
	public abstract class ITypeSelecter: Framework.EventDispatcher
	{
		/**
	 * \brief \~english Function to do select color by rules
	* \return
	* \~russian функция выбора цвета по правилам
	* */
		public abstract void startGame();

		/// <summary>
		/// Called after each move with whether a foul happened, so ball types can be assigned or
		/// advanced to the black ball.
		/// </summary>
		public abstract void finalizeMoveSelecter(bool _isFoulOccur);

		public abstract void setBallType(BallType _type);

		public abstract void destroy();

		/// <summary>
		/// The defaults return 0 for selecters that track no counts.
		/// </summary>
		public virtual int getSolidCount()
		{ return 0;}

		public virtual int getStripeCount()
		{ return 0;}

		public virtual int getWantedCount()
		{ return 0;}

	}
}
