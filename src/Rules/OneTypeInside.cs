using System;
using System.Collections.Generic;
using Phys;
using UnityEngine;

namespace Rules
{
	/*!
 * \brief Класс, который подсчитывает шары определенного типа, если они упали в лузу.
 * \~Class, which calculates the balls of a given type, if they fell into pocket.
 */
	public class OneTypeInside: ISuccessCase
	{
		private CalcInsideBall insideBalls;
		private BallType ballType = BallType.BALL_NONE;
		/// <summary>
		/// True until endFirstMoveSuccess; during the first move, pocketing the black ball wins at
		/// once.
		/// </summary>
		private bool isFirstMove;
		/// <summary>
		/// When true, good results are reported as NORM instead of GOOD, so other cases can rank
		/// above this one.
		/// </summary>
		private bool weak;

		/**
	 * \brief Конструктор.
	 * \~Constructor.
	  * \param[in] _insideBalls Объект, подсчитывающий шары, упавшие в лузу.
	 * \~[in] _insideBalls Object that calculates the balls, which fell into pocket.
	 */
		public OneTypeInside(CalcInsideBall _insideBalls, bool _weak = false)
		{
			isFirstMove = true;
			insideBalls = _insideBalls;
			weak = _weak;
		}

		public void destroy()
		{
			this.insideBalls = null;
		}

		// ! \brief Старт удара (инициализация).
		public void moveStart()
		{

		}

		// ! \brief Конец удара. На входе координаты шаров попавших в лузу, на выходе проверенная информация.
		/*!
	 * \return В случае успешного прохождения фильтра, результат будет адропирован в следующий и так далее.
	 * В противном случае результат игнорируется.
	 */
		public SuccessInfo moveFinish()
		{
			var balls = insideBalls.getBallsInside();
			var ballsOut = new Dictionary<int, string>();
			// On the first move, the black ball wins outright, and only that ball is returned even
			// if others fell.
			if (isFirstMove)
			{
				// only black 
				foreach (var ball in balls)
				{
					int id = ball.Key;
					BallType bestType = BallTypes.getBallType(id);
					if (bestType == BallType.BALL_BLACK)
					{
						ballsOut.Add(id, ball.Value);
						return new SuccessInfo(SuccessState.SUCCESS_STATE_WIN, ballsOut);
					}
				}
			}

			// Before a type is assigned, any pocketed ball counts as a success, and every pocketed
			// ball is returned.
			if (ballType == BallType.BALL_NONE && insideBalls.getBallsInsideCount() != 0)
			{
				return new SuccessInfo(weak? SuccessState.SUCCESS_STATE_NORM: SuccessState.SUCCESS_STATE_GOOD, balls);
			}

		
			// After a type is assigned, only balls of that type count; with none of them the
			// result is NONE.
			foreach (var ball in balls)
			{
				if (BallTypes.getBallType(ball.Key) == ballType)
				{
					ballsOut.Add(ball.Key, ball.Value);
				}
			}
			if (ballsOut.Count != 0)
			{
				// When the player is on the black ball, pocketing it is a win.
				if (ballType == BallType.BALL_BLACK)
				{
					return new SuccessInfo(SuccessState.SUCCESS_STATE_WIN, ballsOut);
				}
				else
				{
					return new SuccessInfo(weak? SuccessState.SUCCESS_STATE_NORM: SuccessState.SUCCESS_STATE_GOOD, ballsOut);
				}
			}

			return new SuccessInfo(SuccessState.SUCCESS_STATE_NONE, ballsOut);
		}

		// ! \brief Выбор типа шаров. Используется для расчетов цветных шаров.
		public void setBallType(BallType _ballType)
		{
			this.ballType = _ballType;
		}

		public void endFirstMoveSuccess()
		{
			this.isFirstMove = false;
		}
	}
}
