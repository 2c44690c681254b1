/*
 * Sent when a ball gets the cue, with the ball id, the drag and pocket-selection options and the
 * controller's isVwr flag.
 */
using UnityEngine;

namespace Interaction {
    public class EventCtrlAttachBall {
        public int ballId;
        public bool dragOn;
        public bool isVwr;

        public bool pocketSelect;

        public EventCtrlAttachBall(int _ballId, bool _dragOn, bool _isVwr, bool _pocketSelect){
            ballId = _ballId;
            dragOn = _dragOn;
            isVwr = _isVwr;
            pocketSelect = _pocketSelect;
        }
    }
}
