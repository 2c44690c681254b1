using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который отвечает за присваивание типа шаров игроку, если в игре он не нужен.
 * \~Class that is responsible for assigning a ball type to the player, if it does not need in the game.
 */
	public class SimpleTypeSelecter : ITypeSelecter
	{
		public SimpleTypeSelecter()
		{
		}

		/**
	 * \brief Старт игры. Присвоение шара типа NONE обоим игрокам.
	 * \~Start of the game. Assign ball of NONE type to both players.
	 */
		public override void startGame()
		{
			// Types are never assigned here, and the other methods do nothing.
			dispatchEvent(new EventRulesTypeChoose(BallType.BALL_NONE, true));
			dispatchEvent(new EventRulesTypeChoose(BallType.BALL_NONE, false));
		}

		public override void finalizeMoveSelecter(bool _isFoulOccur)
		{
		}

		public override void setBallType(BallType _type)
		{

		}

		public override void destroy()
		{
		}
	}
}
