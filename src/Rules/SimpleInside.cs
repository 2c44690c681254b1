using Phys;
using UnityEngine;

namespace Rules
{
	/*!
 * \brief Класс-кейс, в котором любой шар считается успешным, если в лузу упало хоть что-то.
 * \~Class-case, in which any ball is considered successful if at least anything fell into pocket.
 */
	public class SimpleInside: ISuccessCase
	{
		private CalcInsideBall insideBalls;
		private bool weak;

		/**
	 * \brief Конструктор.
	 * \~Constructor.
	 * \param[in] _calcInsideBall Класс. подсчитывающий шары, упавшие в лузу.
	 * \param[in] _weak Устанавливает градацию кейса для последующих обработчиков событий.
	 * \~[in] _calcInsideBall Class. Calculates the balls, which fell into pocket.
	 * \~[in] _weak Setted gradation for subsequent event handlers.
	 */
		public SimpleInside(CalcInsideBall _calcInsideBall, bool _weak)
		{
			// The ball type is ignored here: any pocketed ball, the cue ball included, counts.
			this.insideBalls = _calcInsideBall;
			this.weak = _weak;
		}


		public void moveStart()
		{}


		public SuccessInfo moveFinish()
		{
			// The pocketed-ball dictionary is passed on as returned by getBallsInside.
			if (insideBalls.getBallsInsideCount() > 0)
			{
				if (weak)
				{
					return new SuccessInfo(SuccessState.SUCCESS_STATE_NORM, insideBalls.getBallsInside());
				}
				else
				{
					return new SuccessInfo(SuccessState.SUCCESS_STATE_GOOD, insideBalls.getBallsInside());
				}
			}
			else
			{
				return new SuccessInfo(SuccessState.SUCCESS_STATE_NONE, null);
			}
		}

		// ! \brief Выбор типа шаров. Не используется в данном кейсе, если они не упали в лузу.
		public void setBallType(BallType _type)
		{

		}

		public void endFirstMoveSuccess()
		{

		}

		public void destroy()
		{
			this.insideBalls = null;
		}
	}
}
