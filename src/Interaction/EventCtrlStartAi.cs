/*
 * Carries no data; raised when an AI turn starts.
 */
using UnityEngine;

namespace Interaction {
    public class EventCtrlStartAi {
        public EventCtrlStartAi() {
            
        }
    }
}
