/*
 * Current cue angle; the AI treats 360 as a full turn.
 */
using UnityEngine;

namespace Interaction {
    public class EventCtrlRotate {
        public float ang;
        public EventCtrlRotate(float _ang) {
            ang = _ang;
        }
    }
}
