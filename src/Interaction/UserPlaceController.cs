/*
 * Handles user dragging of ball 0 while active. Each drag command is clamped to a fixed box,
 * passed to the physics world, and reported as EventCtrlPlace, which is finished only when the
 * drag ends. The clamped result is then written back into the command.
 */
using Bill.Game;
using Framework;
using Phys;
using Shared;
using UnityEngine;

namespace Interaction
{
    public class UserPlaceController : IPlaceController
    {
        private bool isActive;
        private PhysWorld world;

        public UserPlaceController(PhysWorld _world)
        {
            world = _world;
            FW.addCmdListener<CmdNBitokDraged>(onBitokDraged);
        }

        public override void destroy()
        {
            FW.removeCmdListener<CmdNBitokDraged>(onBitokDraged);
        }

        public override void activate(bool _b)
        {
            isActive = _b;
        }

        public override void startPlace()
        {
            if (!isActive) return;
        }

        public override void startPlaceAllField()
        {
            if (!isActive) return;
        }

        private void onBitokDraged(CmdNBitokDraged _ev)
        {
            if (!isActive) return;

            float x = _ev.getBitokXGame();
            float y = _ev.getBitokYGame();

            // clamping
            if (x < 85) x = 85.0f;
            // The box is x 85..675 and y 110..390; for example, a drag to (50, 400) is reported as
            // (85, 390).
            if (y < 110) y = 110.0f;
            if (x > 675) x = 675.0f;
            if (y > 390) y = 390.0f;

            // The world is updated on every drag step, not only at the end. can is the negation of
            // replaceBall's result and goes back to the sender, together with the clamped
            // coordinates, through _ev.init.
            bool can = !world.replaceBall(0, x, y);
            if (_ev.getIsDragEnded())
            {
                dispatchEvent(new EventCtrlPlace(x, y, true));
            }
            else
            {
                dispatchEvent(new EventCtrlPlace(x, y, false));
            }

            _ev.init(x, y, can);
        }
    }
}
