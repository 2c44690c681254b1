/*
 * Current cue force, sent as it changes and once more before shooting.
 */
using UnityEngine;

namespace Interaction {
    public class EventCtrlForce {
        public float force;
        public EventCtrlForce(float _force) {
            force = _force;
        }
    }
}
