/*
 * Replays a fixed script of shots. Each attachCue call made while active dispatches rotate, force
 * and shoot-animation events for the head of the lists and then removes that entry.
 */
using System.Collections.Generic;
using Framework;
using Shared;

namespace Interaction
{
    public class StoreCueController : ICueController
    {
        private bool bActive;

        /// <summary>
        /// forces and ang are parallel lists in which index i of each forms one shot, so they must
        /// always be added and removed together.
        /// </summary>
        private List<float> forces = new List<float>();
        private List<float> ang = new List<float>();

        public StoreCueController()
        {
            forces.Add(0.0f);
            ang.Add(0.0f);
            forces.Add(1870.0f);
            ang.Add(-1.0774f);
            forces.Add(1870.0f);
            ang.Add(9.2352f);
            forces.Add(1403.409f);
            ang.Add(-168.0601f);

            forces.Add(1870.0f);
            ang.Add(6.2758f);
            forces.Add(1360.782f);
            ang.Add(-111.0926f);
            forces.Add(1700.0f);
            ang.Add(-6.5557f);
            forces.Add(1870.0f);
            ang.Add(175.1294f);
            forces.Add(1383.906f);
            ang.Add(-61.7095f);
        }

        public override void attachCue(int _ballId)
        {
            if (!bActive) return;

            // Nine pairs are stored, the first being force 0 at angle 0, so the tenth and later
            // calls return without dispatching anything.
            if (forces.Count == 0)  return;

            dispatchEvent(new EventCtrlRotate(ang[0]));
            dispatchEvent(new EventCtrlForce(forces[0]));
            dispatchEvent(new EventCtrlAnimShoot());

            forces.RemoveAt(0);
            ang.RemoveAt(0);
        }

        public override void activate(bool b)
        {
            bActive = b;
        }

        public override void destroy()
        {
        }
    }
}
