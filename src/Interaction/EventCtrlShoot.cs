/*
 * Final shot parameters: ball id, angle, force and the spin offsets dx and dy, copied from
 * BaseController's collected values.
 */
using UnityEngine;

namespace Interaction
{
    public class EventCtrlShoot {
        public float angle;
        public float force;
        public int id;
        public float dx;
        public float dy;
        public EventCtrlShoot(int _id, float _angle, float _force, float _dx, float _dy) {
            id = _id;
            angle = _angle;
            force = _force;
            dx = _dx;
            dy = _dy;
        }
    }
}
