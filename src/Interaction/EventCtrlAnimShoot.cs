/*
 * Carries no data; it marks that the shot animation has finished.
 */
using UnityEngine;

namespace Interaction
{
    public class EventCtrlAnimShoot
    {
        public EventCtrlAnimShoot()
        {
        }
    }
}
