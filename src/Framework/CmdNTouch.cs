/*
 * Packs one touch or mouse sample into a command: screen position, screen delta, elapsed time,
 * touch state, and a world position derived at init. init reuses the object from CmdSingleton when
 * there is one and overwrites every field, so a held reference shows only the latest sample.
 */
using UnityEngine;

namespace Framework
{
    public class CmdNTouch : CmdSingleton<CmdNTouch>
    {
        public CmdNTouch() { }

        public Vector2 getTouchScreen() { return this.screenPos; }
        public Vector2 getDeltaTouchScreen() { return this.deltaScreenPos; }
        public float getTouchXw() { return this.worldPos.x; }
        public float getTouchZw() { return this.worldPos.z; }
        public float getDeltaTime() { return this.deltaTime; }
        public bool getIsStateTouchBegins() { return (TOUCH_STATE.TOUCH_BEGINS == this.state); }
        public TOUCH_STATE getTouchState() { return this.state; }


        public static CmdNTouch init(Vector2 _screenPos, Vector2 _deltaScreenPos, float _deltaTime, TOUCH_STATE _s)
        {
            CmdNTouch cmd = CmdSingleton<CmdNTouch>.@get() ?? new CmdNTouch();
            cmd.screenPos = _screenPos;
            // Needs Camera.main to exist; the Vector2 is widened to a Vector3 with z = 0 before
            // conversion.
            cmd.worldPos = Camera.main.ScreenToWorldPoint(_screenPos);
            cmd.deltaScreenPos = _deltaScreenPos;
            cmd.deltaTime = _deltaTime;
            cmd.state = _s;
            return cmd;
        }


        private Vector2 screenPos;
        private Vector2 deltaScreenPos;
        private Vector3 worldPos;
        private float deltaTime;
        private TOUCH_STATE state;
    }
}
