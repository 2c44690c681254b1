/*
 * Plain data records that CollisionResolver fills in and dispatches when two balls touch, a ball
 * drops into a pocket, or a ball bounces off a cushion or corner. PhysWorld catches each record,
 * writes the current physics mode into its state field and re-dispatches the same object to its
 * own listeners.
 */
using UnityEngine;
using Framework;
using Shared;
using Phys;


///////////////////////////////////
// КЛАССЫ СОБЫТИЙ ФИЗИЧЕСКОГО МИРА //
///////////////////////////////////
namespace Phys {
    // Событие соударения шаров
    public class EventBallBallCollide {
        public int id1;
        public int id2;
        /// <summary>
        /// The normal impulse scalar, computed as -0.9 times the relative velocity (A minus B)
        /// along the B-to-A normal, because (1 - elCoef) / (2 * elCoef) = 2.25 / -2.5.
        /// </summary>
        public float force;

        /// <summary>
        /// Both positions are taken at the moment of contact, while both velocities are the ones
        /// after the collision has been applied.
        /// </summary>
        public float pAx;
        public float pAy;

        public float vAx;
        public float vAy;

        public float pBx;
        public float pBy;

        public float vBx;
        public float vBy;
		/// <summary>
		/// The constructor leaves this unset, and PhysWorld assigns it just before forwarding the
		/// event.
		/// </summary>
		public PhysState state;
        public EventBallBallCollide(int _id1, int _id2, float _force,
                                    float _pAx, float _pAy, float _vAx, float _vAy,
                                    float _pBx, float _pBy, float _vBx, float _vBy) {
            this.id1 = _id1;
            this.id2 = _id2;
            this.force = _force;

            this.pAx = _pAx;
            this.pAy = _pAy;

            this.vAx = _vAx;
            this.vAy = _vAy;

            this.pBx = _pBx;
            this.pBy = _pBy;

            this.vBx = _vBx;
            this.vBy = _vBy;
        }
    }

    // Событие попадания шара в Лунку
    public class EventBallInside {
        public int id;
        /// <summary>
        /// The string id of the pocket Dot that caught the ball; it is null when that Dot was built
        /// without one.
        /// </summary>
        public string id2;
        public float posX;
        public float posY;
        /// <summary>
        /// The ball's speed on reaching the pocket, taken before the ball is stopped.
        /// </summary>
        public float force;
        public PhysState state;

        public EventBallInside(int _id, string _id2, float _posX, float _posY, float _force) {
            this.id = _id;
            this.id2 = _id2;
            this.posX = _posX;
            this.posY = _posY;
            this.force = _force;
        }
    }

    // Событие соударения шара с бортом
    public class EventBallWallCollide {
        public int id;
        /// <summary>
        /// Carries the reflected normal component of the velocity (-1.8 times the incoming normal
        /// projection), so the value can be negative.
        /// </summary>
        public float force;
        public float r0x;
        public float r0y;
        public float v1x;
        public float v1y;
        /// <summary>
        /// The normal speed divided by the total speed at impact, which ranges from 0 for a grazing
        /// touch to 1 for a head-on hit.
        /// </summary>
        public float fi;
        public CollisionType collType;
        public string shapeType;
        public PhysState state;

        public EventBallWallCollide(int _id, float _force, float _r0x, float _r0y, float _v1x, float _v1y, float _fi, CollisionType _collType, string _shapeType)                                                
        {
            this.id = _id;
            this.force = _force;
            this.r0x = _r0x;
            this.r0y = _r0y;
            this.v1x = _v1x;
            this.v1y = _v1y;
            this.fi = _fi;
            this.collType = _collType;
            this.shapeType = _shapeType;
        }
    }

}
