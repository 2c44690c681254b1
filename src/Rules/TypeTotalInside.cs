using System;
using System.Collections.Generic;
using Phys;
using UnityEngine;

namespace Rules
{
	/*!
 * \brief Класс, который подсчитывает шары определенного типа.
 * \~Class which counts the balls of a certain type.
 */
	public class TypeTotalInside: ISuccessCase
	{
		private int wantedCount;
		private TypeBallCalculator typeBallCalculator;
		private CalcInsideBall insideBalls;
		/// <summary>
		/// Stays BALL_NONE until set; the count is then asked for BALL_NONE.
		/// </summary>
		private BallType ballType = BallType.BALL_NONE;

		/**
	 * \brief Конструктор.
	 * \~Constructor.
	 * \param[in] _world Указатель на физический мир.
	 * \param[in] _calcInsideBall Класс, подсчитывающий забитые шары.
	 * \param[in] _wantedCount Количество шаров, необходимое для выигрыша в матче.
	 * \~[in] _world Pointer to the physical world.
	 * \param[in] _calcInsideBall Class, which counts the struck balls.
	 * \param[in] _wantedCount Number of balls needed for a victory in a match.
	 */
		public TypeTotalInside(PhysWorld _world, CalcInsideBall _insideBalls, int _wantedCount)
		{
			// This case owns the calculator it creates and destroys it in destroy.
			this.typeBallCalculator = new TypeBallCalculator(_world);
			this.insideBalls = _insideBalls;
			this.wantedCount = _wantedCount;
		}

		public void destroy()
		{
			this.insideBalls = null;
			this.typeBallCalculator.destroy();
			this.typeBallCalculator = null;
		}

		/**
	 * \brief Выбор типа шаров. Используется для расчетов шаров определенного типа.
	 * \~Choosing the type of balls. Used to calculate the balls of a given type.
	 * \param[in] _type Тип шаров.
	 * \~[in] _type Type of balls.
	 */
		public void setBallType(BallType _type)
		{
			ballType = _type;
		}

		public void endFirstMoveSuccess()
		{
		}

		public void moveStart()
		{
		}

		/**
	 * \brief Конец удара. На входе проверяет количество шаров конкретного типа, и если их достаточно и эти типы забиты, игрок выиграл.
	 * \~End of strike. At the entrance, he checks the number of balls of a particular type, and if there are enough and they are of correct type struck, player wins.
	 */
		public SuccessInfo moveFinish()
		{
			// The test uses the game-long count for the type, but only this move's balls of that
			// type are returned, so the dictionary can be empty on a win.
			if (typeBallCalculator.getInsideBalls(ballType) >= wantedCount)
			{
				var balls = insideBalls.getBallsInside();
				var ballsWin = new Dictionary<int, string>();
				foreach (var ball in balls)
				{
					if (BallTypes.getBallType(ball.Key) == ballType)
					{
						ballsWin.Add(ball.Key, ball.Value);
					}
				}

				return new SuccessInfo(SuccessState.SUCCESS_STATE_WIN, ballsWin);
			}

			return new SuccessInfo(SuccessState.SUCCESS_STATE_NONE, null);}

		/**
	 * \brief Получить количество собранных забитых шаров в данной игре.
	 * \~Get the number of collected struck balls in this game.
	 * \return Количество собранных забитых шаров в данной игре.
	 * \~Number of blows harvested struck balls in a single game.
	 */
		public int getInsideBalls()
		{
			return typeBallCalculator.getInsideBalls(ballType);
		}

		/**
	 * \brief Получить количество необходимых забитых шаров в данной игре.
	 * \~Get the number of required strucked balls in this game.
	 * \return Необходимое число шаров в данной игре.
	 * \~Needs to bash in a single game.
	 */
		public int getNeedBalls()
		{
			return wantedCount;
		}
	}
}
