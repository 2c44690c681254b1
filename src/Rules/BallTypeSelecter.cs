using UnityEngine;
using Phys;

namespace Rules
{
	/*!
 * \brief Класс, который отвечает за присванивание типа шаров игроку.
 * \~Class that is responsible for assigning a ball type to player.
 */
	public class BallTypeSelecter : ITypeSelecter
	{
		private TypeBallCalculator typeBallCalculator;
		private int wantedCountSolid;
		private int wantedCountStripe;
		/// <summary>
		/// BALL_NONE means types are still open; finalizeMoveSelecter assigns them from this move's
		/// counts.
		/// </summary>
		private BallType ballType = BallType.BALL_NONE;

		/**
	 * \brief Конструктор.
	 * \~Constructor.
	 * \param[in] _typeBallCalculator Указатель на объект, подсчитывающий шары определенного типа.
	 * \param[in] _wantedCountSolid Заранее заданное количество одного типа, необходимое для победы в игре (игрок получит черный шар).
	 * \param[in] _wantedCountStripe Заранее заданное количество второго типа, необходимое для победы в игре (игрок получит черный шар).
	 * \~[in] _typeBallCalculator Pointer to an object that counts the number of balls.
	 * \~[in] _wantedCountSolid Predetermined amount of one type required to win the game (the player will receive a black ball).
	 * \~[in] _wantedCountStripe Predetermined amount of the second type required to win the game (the player will receive a black ball).
	 */
		public BallTypeSelecter(TypeBallCalculator _typeBallCalculator, int _wantedCountSolid, int _wantedCountStripe)
		{
			typeBallCalculator = _typeBallCalculator;
			wantedCountSolid = _wantedCountSolid;
			wantedCountStripe = _wantedCountStripe;
		}

		public override void destroy()
		{
			typeBallCalculator = null;
		}

		/**
	 * \brief Старт игры. Выбор цвета для обоих игроков.
	 * \~The start of the game. The choice of color for both players.
	 */
		public override void startGame()
		{
			// Both players start marked BALL_WHITE, before the open table is resolved.
			dispatchEvent(new EventRulesTypeChoose(BallType.BALL_WHITE, true));
			dispatchEvent(new EventRulesTypeChoose(BallType.BALL_WHITE, false));
		}

		public override void finalizeMoveSelecter(bool foul)
		{
			var solidCount = typeBallCalculator.getInsideBalls(BallType.BALL_SOLID);
			var stripeCount = typeBallCalculator.getInsideBalls(BallType.BALL_STRIPE);

			if (ballType == BallType.BALL_NONE)
			{
				if (!foul)
				{
					// On a clean shot, whichever type has more pocketed takes it; a tie such as 2
					// and 2 leaves the table open.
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
				if (foul)
				{
					// On a foul with types still open, a player can go straight to the black ball
					// once a type's target is met. For example, with all solids down the shooter
					// takes stripes and the opponent the black.
					if (solidCount >= wantedCountSolid && stripeCount >= wantedCountStripe)
					{
						setMeType(BallType.BALL_BLACK);
						setOpponentType(BallType.BALL_BLACK);
						// These returns skip the checks below; without a return, the code goes on
						// to them even when ballType is still NONE.
						return;
					}
					else if (solidCount >= wantedCountSolid)
					{
						setMeType(BallType.BALL_STRIPE);
						setOpponentType(BallType.BALL_BLACK);
						return;
					}
					else if (stripeCount >= wantedCountStripe)
					{
						setMeType(BallType.BALL_SOLID);
						setOpponentType(BallType.BALL_BLACK);
						return;
					}
				}
			}

			if (ballType == BallType.BALL_STRIPE)
			{
				// Reaching either type's target moves the owner of that type onto the black ball.
				if (stripeCount >= wantedCountStripe)
				{
					setMeType(BallType.BALL_BLACK);
				}
				if (solidCount >= wantedCountSolid)
				{
					setOpponentType(BallType.BALL_BLACK);
				}
			}
			if (ballType == BallType.BALL_SOLID)
			{
				if (solidCount >= wantedCountSolid)
				{
					setMeType(BallType.BALL_BLACK);
				}
				if (stripeCount >= wantedCountStripe)
				{
					setOpponentType(BallType.BALL_BLACK);
				}
			}
			// A player already on the black ball moves the opponent onto it only after both
			// targets are met.
			if (ballType == BallType.BALL_BLACK && stripeCount >= wantedCountStripe && solidCount >= wantedCountSolid)
			{
				setOpponentType(BallType.BALL_BLACK);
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
			// Only the solid target is reported, even when the stripe target differs.
			return wantedCountSolid;
		}
	}
}
