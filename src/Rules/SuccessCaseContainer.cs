using System.Collections.Generic;

namespace Rules
{
	/*!
 * \brief Контейнер, который содержит заранее созданные кейсы, выполняющие подсчет очков в различных видах бильярда.
 * \~The container that contains precreated cases that calculates the score in various kinds of billiards.
 */
	public class SuccessCaseContainer: ISuccessCase
	{
		/// <summary>
		/// Order matters only for which value is kept when two cases report the same ball id; the
		/// first one wins.
		/// </summary>
		private List<ISuccessCase> elems = new List<ISuccessCase>();

		// ! \~english Empty elements container constructor \~russian Конструктор пустого контейнера.
		public SuccessCaseContainer()
		{}

		/**
	 * \brief Добавить элемент в контейнер.
	 * \~Add elements to the container.
	 */
		public void addElem(ISuccessCase _elem)
		{
			elems.Add(_elem);
		}

		/*!
 * Бежим по всем элементам коллекции, передавая им событие moveStart();
 * \~We run through all items of the collection, passing them the moveStart() event();
 */
		public void moveStart()
		{
			foreach (var id in elems)
			{
				id.moveStart();
			}
		}

		/*!
	 * Бежим по всем элементам коллекции в обратном порядке, передавая им события moveFinish();
	 * При переходе на следующий элемент коллекции, учитываем общий статус удара и корректируем данные в зависимости от предыдущего результата.
	 * В зависимости от статуса удара, отдаем ссылку на tuple
	 * \return информацию о статусе последнего удара
	 * \~We run through the collection items in the reverse order, passing them the moveFinish() events();
	 * With the transition to the next element of the collection, we take into account the overall status of chocks and adjust the data depending on the previous result.
	 * \~A depending on the status of strike, send link on tuple
	 * \return information about the status of the last strike
	 */
		public SuccessInfo moveFinish()
		{
			var ballsGood = new Dictionary<int, string>();
			var ballsWin = new Dictionary<int, string>();
			var total = SuccessState.SUCCESS_STATE_NONE;
			// All cases are asked in list order, and every one is asked even after a win, so each
			// still does its own moveFinish work.
			foreach (var _case in elems)
			{
				var cs = _case.moveFinish();
				var state = cs.res;
				// The overall result is the highest SuccessState by enum order, so a WIN from any
				// case outranks GOOD or NORM from others.
				if (state > total)
				{
					total = state;
				}

				// NORM and GOOD balls are merged together; the returned balls follow the overall
				// state.
				if (state == SuccessState.SUCCESS_STATE_GOOD || state == SuccessState.SUCCESS_STATE_NORM)
				{
					Concat(ballsGood, cs.balls);
				}

				if (state == SuccessState.SUCCESS_STATE_WIN)
				{
					Concat(ballsWin, cs.balls);
				}
			}

			// On a win only the winning balls are returned; otherwise the good ones, an empty
			// dictionary rather than null when nothing fell.
			return new SuccessInfo(total, total == SuccessState.SUCCESS_STATE_WIN ? ballsWin : ballsGood);
		}

		/*!
	 * Слияние двух словарей и словаря суммы.
	 * \param[in] _summa Результат суммы.
	 * \param[in] _dic входящий словарь значений.
	 * \~
	 * A merger of the two dictionaries and the amount of the dictionary.
	 * \~\param[in] _summa The result of the amount.
	 * \~\param[in] _dic input dictionary values.
	 */
		private void Concat(Dictionary<int, string> _summ, Dictionary<int, string> _dic)
		{
			// Cases return null balls for NONE, or for a win with a scratch, so null is skipped.
			if (_dic == null)
			{
				return;
			}

			foreach (var p in _dic)
			{
				// A duplicate id keeps the first value and is not overwritten.
				if (!_summ.ContainsKey(p.Key))
				{
					_summ.Add(p.Key, p.Value);
				}
			}
		}

		/*!
 * Бежим по всем элементам коллекции, устанавливая им тип шара.
 * \param[in] _type Тип шара.
 * \~We run through all items of the collection,
 * \~\param[in] _type The type of ball.
 */
		public void setBallType(BallType _type)
		{
			foreach (var p in elems)
			{
				p.setBallType(_type);
			}
		}

		public void endFirstMoveSuccess()
		{
			foreach (var p in elems)
			{
				p.endFirstMoveSuccess();
			}
		}

		public void destroy()
		{
			// Destroys every case and then empties the list, so the container can't be used
			// afterwards.
			foreach (var case1 in elems)
			{
				case1.destroy();
			}
			elems.Clear();
		}
	}
}
