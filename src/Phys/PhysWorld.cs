/*
 * The entry point to the billiard physics. It owns one CollisionManager and one CollisionResolver,
 * shared by three runners: Simulation for real shots, Prediction for aim previews and Fiction for
 * AI trial shots. Each shot method sets state before running, so every resolver event forwarded
 * through this class carries the mode that produced it. Because all three runners share the
 * resolver, the handlers registered here also fire during previews and trial runs, which is why
 * onBallInside removes a ball only in the hit state.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Shared;



namespace Phys {
	////////////////////////////
	// ФИЗИЧЕСКИЙ МИР БИЛЬЯРДА //
	////////////////////////////

    public class PhysWorld : EventDispatcherPriority {

		/// <summary>
		/// The radius given to every ball created here and to every ball that Fiction recreates.
		/// </summary>
		public static float BALL_RADIUS = 11.00f;

		public CollisionResolver resolver;
    	public CollisionManager collision;

		private Simulation simulation;
		private Prediction prediction;
		private Fiction fiction;

		/// <summary>
		/// The current mode; it holds its default value until doHit, doAi or predict assigns it.
		/// </summary>
		private PhysState state;

		//-////
		// Конструктор
		//-////
		public PhysWorld() {
			this.collision = new CollisionManager();
			this.resolver = new CollisionResolver();

			this.resolver.addEventListener<EventBallBallCollide>(this.onBallBallCollide);
			this.resolver.addEventListener<EventBallWallCollide>(this.onBallWallCollide);
			this.resolver.addEventListener<EventPredictBallStop> (this.onPredictBallStop);
			this.resolver.addEventListener<EventBallInside>(this.onBallInside);

			this.simulation = new Simulation(this.resolver, this.collision, this.collision.getBalls5());
			this.simulation.addEventListener<EventBallPosition> (this.onBallPositionChanged);
			this.simulation.addEventListener<EventBallAllStop> (this.onBallAllStop);

			this.prediction = new Prediction(this.collision, this.resolver);

			this.fiction = new Fiction(this.resolver , this.collision, this.collision.getBalls5());
			// Fiction's all-stop event goes to the same handler as Simulation's, so listeners can
			// tell the two apart only by the state field.
			this.fiction.addEventListener<EventBallAllStop>(this.onBallAllStop);
			this.fiction.addEventListener<EventBallCreated>(this.onAiBallCreated);
		}

		public void destroy() {
			this.collision.destroy();

			this.resolver.removeEventListener<EventBallBallCollide>(this.onBallBallCollide);
			this.resolver.removeEventListener<EventBallWallCollide>(this.onBallWallCollide);
			this.resolver.removeEventListener<EventPredictBallStop> (this.onPredictBallStop);
			this.resolver.removeEventListener<EventBallInside>(this.onBallInside);
			this.resolver.destroy();

			this.simulation.removeEventListener<EventBallPosition> (this.onBallPositionChanged);
			this.simulation.removeEventListener<EventBallAllStop> (this.onBallAllStop);
			this.simulation.destroy();

			this.prediction.destroy();

			this.fiction.removeEventListener<EventBallAllStop>(this.onBallAllStop);
			this.fiction.removeEventListener<EventBallCreated>(this.onAiBallCreated);
			this.fiction.destroy();
		}

		public void doAi(int _id, float _cueRotate, float _cueForce, MyVector2D _spin) {
			this.state = PhysState.PHYS_STATE_AI;
			// The start is announced before doHit2 runs, because the trial shot finishes, and
			// sends its all-stop event, inside that call.
			this.dispatchEvent <EventMovementStart>(new EventMovementStart (state));
			this.fiction.doHit2(_id, _cueRotate, _cueForce, _spin);
		}
		public void stopAi() {
			this.fiction.interrupt();
		}


		public void doHit(int _id, float _cueRotate, float _cueForce, MyVector2D _spin, float _time) {
			this.state = PhysState.PHYS_STATE_HIT;
			this.simulation.doHit(_id, _cueRotate, _cueForce, _spin, _time);
			// For a real shot, the start is announced only after Simulation has received the shot.
			this.dispatchEvent <EventMovementStart>(new EventMovementStart (state));
		}



		public void predict(int _ballID, float _cueRotate, float _cueForce, MyVector2D _spinVector, string _type, bool _timePredict) {
			this.state = PhysState.PHYS_STATE_PREDICT;
			this.dispatchEvent <EventMovementStart>(new EventMovementStart (state));
			this.prediction.predict(collision.getBallById(_ballID), _cueRotate, _cueForce, _spinVector, _type, _timePredict);
		}

		public void createField(List<Dictionary<string, object>> _info) {
			this.collision.createField (_info);
		}

		public void createBall(int _id, bool _createOnStart) {
			//Create new ball in ball manager
			this.collision.createBall (_id, PhysWorld.BALL_RADIUS);

			//Send event about
			this.dispatchEvent<EventBallCreated>(new EventBallCreated(_id, this.state, _createOnStart));
		}

		private void removeBall(int _id) {
			this.collision.removeBall(_id);
		}

		/// <summary>
		/// The ball is moved first and the free-spot check runs afterwards, so the ball stays at
		/// the new spot even when false is returned.
		/// </summary>
		public bool replaceBall(int _id, float _x, float _y) {
			this.collision.setBallPosition(_id, _x, _y);
			// Если не происходит пересечение с другими шарами
			return !StaticCollision.checkBallBallsCollision(_id, this.collision, this.collision.getBalls5());

		}

		// Функция для перемещения шара внутри физ мира
		public void setBallPosition3(int _id, float _posX, float _posY) {
			// меняем координаты шара
			this.collision.setBallPosition(_id, _posX, _posY);
			// создаём и отправляем событие перемещения шара
			this.dispatchEvent<EventBallPosition>(new EventBallPosition(_id, _posX, _posY));
		}


		// Запрос позиции шара
		public MyVector2D getBallPosition(int _id) {
			// получаем шар из класса коллизий
			PhysBall phBall = this.collision.getBallById(_id);

			// Returns a copy of the ball's base position, so callers cannot move the ball through
			// it, or null when the manager doesn't know the id.
			if (phBall != null) {
				return phBall.getR0();
			}

			return null;

		}

		//-////
		// Обработка событий столкновения
		//-////
		private void onBallBallCollide(EventBallBallCollide _ev) {
			// Changes the resolver's own event object and then re-dispatches that same instance.
			_ev.state = this.state;
			this.dispatchEvent <EventBallBallCollide>(_ev);
		}

		private void onBallWallCollide(EventBallWallCollide _ev) {
			_ev.state = this.state;
			this.dispatchEvent <EventBallWallCollide>(_ev);
		}

		private void onBallInside(EventBallInside _ev) {
			_ev.state = this.state;

			// Only a real shot removes the pocketed ball here: Fiction removes its own balls, and
			// a prediction leaves every ball in place.
			if (this.state == PhysState.PHYS_STATE_HIT) {
				this.removeBall(_ev.id);
			}

			this.dispatchEvent <EventBallInside>(_ev);
		}

		// Если какой либо шар сдвинут, это событие позволяет
		// показать любым другим классам это перемещение
		private void onBallPositionChanged(EventBallPosition _ev) {
			this.dispatchEvent <EventBallPosition>(_ev);
		}

		//Если все шары остановились
		private void onBallAllStop(EventBallAllStop _ev) {
			_ev.state = this.state;
			this.dispatchEvent <EventBallAllStop>(_ev);
		}

		// Вычисление вспомогательной величины для синхронизации
		public float calcCheckSumm() {
            // Passes the call straight to Simulation and returns its result.
            return this.simulation.calcCheckSumm();
		}

		// Пересылка события остановки шара при предсказании
		private void onPredictBallStop(EventPredictBallStop _ev) {
			this.dispatchEvent <EventPredictBallStop>(_ev);

		}

		private void onAiBallCreated(EventBallCreated _ev) {
			this.dispatchEvent <EventBallCreated>(_ev);
		}

		public PhysState getState() {
			return this.state;
		}

	}
}
