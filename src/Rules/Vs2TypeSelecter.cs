using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief \~english Class responsible to assign ball type to the player in 9-ball game.
	* \~russian Класс, который отвечает за присваивание типа шаров игроку 9-ball игре.
 * \~
 */
	public class Vs2TypeSelecter : ITypeSelecter
	{
		private TypeBallCalculator typeBallCalculator;
		private int wantedCountSolid;
		private BallType ballType = BallType.BALL_NONE;

		/**
	 * \brief Конструктор.
	 * \~Constructor.
	 * \param[in] _typeBallCalculator Указатель на объект, подсчитывающий шары определенного типа.
	 * \param[in] _wantedCountSolid Заранее заданное количество одного типа, необходимое для победы в игре (игрок получит черный шар).
	 * \param[in] _wantedCountStripe Заранее заданное количество второго типа, необходимое для победы в игре (игрок получит черный шар).
	 * \~\param[in] _typeBallCalculator Pointer to an object that counts the number of balls.
	 * \param[in] _wantedCountSolid Predetermined amount of one type required to win the game (the player will receive a black ball).
	 * \param[in] _wantedCountStripe Predetermined amount of the second type required to win the game (the player will receive a black ball).
	 */
		public Vs2TypeSelecter(TypeBallCalculator _typeBallCalculator, int _wantedCountSolid, int _wantedCountStripe)
		{
			typeBallCalculator = _typeBallCalculator;
			// _wantedCountStripe is accepted but not stored.
			wantedCountSolid = _wantedCountSolid;
		}

		public override void destroy()
		{
			typeBallCalculator = null;
		}

		/**
	 * \brief Старт игры. Присвоение шара типа NONE обоим игрокам.
	 * \~Start of the game. Assign ball of NONE type to both players.
	 */
		public override void startGame()
		{
			// Unlike BallTypeSelecter, both players start at BALL_NONE rather than BALL_WHITE.
			dispatchEvent(new EventRulesTypeChoose(BallType.BALL_NONE, true));
			dispatchEvent(new EventRulesTypeChoose(BallType.BALL_NONE, false));
		}

		public override void finalizeMoveSelecter(bool _isFoulOccur)
		{
			var solidCount = typeBallCalculator.getInsideBalls(BallType.BALL_SOLID);
			var stripeCount = typeBallCalculator.getInsideBalls(BallType.BALL_STRIPE);

			// Types are assigned only once, on a clean shot with an open table; a foul or a tie
			// keeps them open, and there is never a move onto the black ball.
			if (ballType == BallType.BALL_NONE && !_isFoulOccur)
			{
				if (solidCount > stripeCount)
				{
					setMeType(BallType.BALL_SOLID);
					setOpponentType(BallType.BALL_STRIPE);
				}
				else if (stripeCount > solidCount)
				{
					setMeType(BallType.BALL_STRIPE);
					setOpponentType(BallType.BALL_SOLID);
				}
			}
		}

		public override void setBallType(BallType _type)
		{
			ballType = _type;
		}

		private void setMeType(BallType _type)
		{
			dispatchEvent(new EventRulesTypeChoose(_type, true));
		}

		private void setOpponentType(BallType _type)
		{
			dispatchEvent(new EventRulesTypeChoose(_type, false));
		}

		public override int getSolidCount()
		{
			return typeBallCalculator.getInsideBalls(BallType.BALL_SOLID);
		}

		public override int getStripeCount()
		{
			return typeBallCalculator.getInsideBalls(BallType.BALL_STRIPE);
		}

		public override int getWantedCount()
		{
			// Returns the solid target, which is the only one stored.
			return wantedCountSolid;
		}
	}
}
