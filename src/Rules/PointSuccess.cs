using UnityEngine;
using Phys;
using System.Collections.Generic;

namespace Rules
{
	/*!
 * \brief Класс, который содержит кейсы для расчета баллов в определенных видах игры.
 * \~Class that contains the cases for calculating points in certain types of games.
 */
	public class PointSuccess: ISuccessCase
	{
		private PhysWorld world;
		private CalcInsideBall insideBalls;
		private int wantedCount;

		/// <summary>
		/// Running total over the whole game, corrected by ball-created (-1) and foul ball-out (+1)
		/// events outside the per-move count.
		/// </summary>
		private int tBallsInside;
		/// <summary>
		/// Reset at each moveStart and set when the cue ball is pocketed during the move.
		/// </summary>
		private bool isWhiteInside;

		private PointCalculation point;

		/**
	 * \brief Конструктор.
	 * \~Constructor.
	 * \param[in] _wantedCount Количество шаров, необходимое для выигрыша в матче.
	 * \param[in] _world Указатель на физический мир.
	 * \param[in] _insideBalls Кейс начисления очков для определенного количества шаров определенного типа.
	 * \param[in] _point Класс, который подсчитывает очки в определенных видах бильярда.
	 * \~[in] _wantedCount Number of balls needed for a victory in a match.
	 * \~[in] _world Pointer to the physical world.
	 * \~[in] _insideBalls Case charges points for a certain number of balls of the certain type.
	 * \~[in] _point Class, which counts points in certain types of billiards.
	 */
		public PointSuccess(PhysWorld _world, CalcInsideBall _insideBalls, int _wantedCount, PointCalculation _point)
		{
			this.point = _point;
			this.world = _world;
			world.addEventListener<EventBallCreated>(onBallCreated);
			world.addEventListener<EventFoulBallOut>(onFoulBallOut);
			this.insideBalls = _insideBalls;
			this.wantedCount = _wantedCount;
			tBallsInside = 0;
		}

		public void destroy()
		{
			world.removeEventListener<EventBallCreated>(onBallCreated);
			world.removeEventListener<EventFoulBallOut>(onFoulBallOut);
			// The pocket listener is normally removed at moveFinish; it is removed here too in
			// case destroy comes mid-move.
			world.removeEventListener<EventBallInside>(onBallInside);
			this.world = null;
			insideBalls = null;
			point = null;
		}

		/**
	 * \brief Старт удара (инициализация).
	 * \~Start (initializing) the strike.
	 */
		public void moveStart()
		{
			isWhiteInside = false;
			// The pocket listener is attached only between moveStart and moveFinish, so only
			// pockets during the shot set isWhiteInside.
			world.addEventListener<EventBallInside>(onBallInside);
		}

		/**
	 * \brief Конец удара. На входе координаты шаров попавших в лузу, на выходе проверенная информация.
	 * \~End of strike. Input contains coordinates of the balls, which fell into pocket, output the score.
	 * \return В случае успешного прохождения фильтра, результат будет адропирован в следующий и так далее. В противном случае результат игнорируется.
	 */
		public SuccessInfo moveFinish()
		{
			world.removeEventListener<EventBallInside>(onBallInside);
			// For example, 9 earlier plus 2 now gives 11; if wantedCount is 10, the points test
			// follows.
			tBallsInside += insideBalls.getBallsInsideCount();
			if (tBallsInside >= wantedCount)
			{
				int p;
				// With a scratch, the current points are used as they are and no finishing bonus
				// is added.
				if (isWhiteInside)
				{
					p = point.getPoints();
				}
				else
				{
					p = point.calcFinishPoints();
				}

				if (p >= point.getNeedPoints())
				{
					Dictionary<int, string> b = null;
					// A win with a scratch returns null balls, so no balls are credited.
					if (!isWhiteInside)
					{
						b = insideBalls.getBallsInside();
					}

					return new SuccessInfo(SuccessState.SUCCESS_STATE_WIN, b);
				}
			}

			return new SuccessInfo(SuccessState.SUCCESS_STATE_NONE, null);
		}


		private void onBallInside(EventBallInside _e)
		{
			if (_e.id == 0)
			{
				isWhiteInside = true;
			}
		}

		// ! \brief Шар создан. Требуется для установления правильной статистики во время удара.
		private void onBallCreated(EventBallCreated _ev)
		{
			// A re-created ball came back to the table, so it is taken off the total. Unlike
			// TotalInside, this is not skipped for balls created at the start.
			tBallsInside--;
		}

		// ! \brief Фол. Шар упал в лузу, не как положено. Требуется для установления правильной статистики во время удара.
		private void onFoulBallOut(EventFoulBallOut _ev)
		{
			tBallsInside++;
		}


		// ! \brief Выбор типа шаров. Не используется в данном кейсе.
		public void setBallType(BallType _type)
		{}

		public void endFirstMoveSuccess()
		{}
	}
}
