/*
 * Further physics events: an all-stopped notice whose state PhysWorld fills in before forwarding,
 * a ball-moved notice carrying an id and coordinates, and a movement-start notice that receives
 * its state when constructed.
 */
using UnityEngine;
using Shared;

namespace Phys {
    // Событие: все шары остановились
    public class EventBallAllStop {
        public PhysState state;
        public EventBallAllStop() { }
    }

    // Событие перемещения шара
    public class EventBallPosition {
        public int id;
        public float x;
        public float y;

        public EventBallPosition(int _id, float _x, float _y) {
            this.id = _id;
            this.x = _x;
            this.y = _y;
        }
    }

    //Событие начала движения
    public class EventMovementStart{
        public PhysState state;

        public EventMovementStart(PhysState _state) {
            state = _state;
		}
	}
}
