using Phys;
using UnityEngine;

namespace Rules
{
	/*!
 * \brief Класс, который считает количество просто забитых шаров.
 * \~Class, which counts the number of simply struck balls.
 */
	public class TotalInside: ISuccessCase
	{
		private CalcInsideBall insideBalls;
		/// <summary>
		/// Running total for the game; the per-move count is added at moveFinish, and corrections
		/// come from world events.
		/// </summary>
		private int tBallsInside;
		private int wantedCount;
		private PhysWorld world;

		/**
	 * \brief Конструктор.
	 * \~Constructor
	 * \param[in] _world Указатель на физический мир.
	 * \param[in] _calcInsideBall Класс, подсчитывающий забитые шары.
	 * \param[in] _wantedCount Количество шаров, необходимое для выигрыша в матче.
	 * \~[in] _world Pointer to the physical world.
	 * \param[in] _calcInsideBall Class, which counts the struck balls.
	 * \param[in] _wantedCount Number of balls needed for a victory in a match.
	 */
		public TotalInside(PhysWorld _world, CalcInsideBall _calcInsideBall, int _wantedCount)
		{
			this.world = _world;
			this.insideBalls = _calcInsideBall;
			this.wantedCount = _wantedCount;
		}

		public void moveStart()
		{
			// Corrections are listened for only during a move, and destroy removes them if a move
			// was left open.
			world.addEventListener<EventBallCreated>(onBallCreated);
			world.addEventListener<EventFoulBallOut>(onFoulBallOut);
		}

		/**
	 * \brief Конец удара. Проверка, выиграл ли игрок.
	 * \~The end of shock. Verify that the player has won.
	 */
		public SuccessInfo moveFinish()
		{
			world.removeEventListener<EventBallCreated>(onBallCreated);
			world.removeEventListener<EventFoulBallOut>(onFoulBallOut);
			tBallsInside += insideBalls.getBallsInsideCount();
			// Any mix of ball types counts; for example, with wantedCount 7, reaching 7 pocketed
			// wins.
			if (tBallsInside >= wantedCount)
			{
				return new SuccessInfo(SuccessState.SUCCESS_STATE_WIN, insideBalls.getBallsInside());
			}

			return new SuccessInfo(SuccessState.SUCCESS_STATE_NONE, null);
		}

		// ! \brief Шар создан. Требуется для установления правильной статистики во время удара.
		private void onBallCreated(EventBallCreated _ev)
		{
			// Balls created at game start were never pocketed, so they are not subtracted.
			if (!_ev.createOnStart)
			{
				tBallsInside--;
			}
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

		public void destroy()
		{
			world.removeEventListener<EventBallCreated>(onBallCreated);
			world.removeEventListener<EventFoulBallOut>(onFoulBallOut);
			world = null;
			insideBalls = null;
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

		/**
	 * \brief Получить количество собранных забитых шаров в данной игре.
	 * \~Get the number of collected struck balls in this game.
	 * \return Количество собранных забитых шаров в данной игре.
	 * \~Number of blows harvested struck balls in a single game.
	 */
		public int getInsideBalls()
		{
			// Can be lower than the real count of pocketed balls after a ball is re-created.
			return tBallsInside;
		}
	}
}
