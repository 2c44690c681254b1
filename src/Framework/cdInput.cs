/*
 * Polls input once per update and turns it into touch commands and hardware-button commands.
 * onCmdNUpdate reads touches on Android and iPhone and the mouse elsewhere. Either way it produces
 * a CmdNTouch, which is wrapped as a CmdTouchWnd and sent to the zone focused by the latest begin.
 * Editor builds also watch a key chord, and Android builds raise a back-button command once per
 * Escape press.
 */
using UnityEngine;

namespace Framework
{
    public class cdInput
    {
        #region singleton-area
        private static cdInput singleton;

        /// <summary>
        /// The first instance constructed becomes the one get returns; later instances never
        /// replace it.
        /// </summary>
        public cdInput()
        {
            singleton = singleton ?? this;
        }

        public static cdInput get()
        {
            return singleton;
        }
        #endregion


        #region input handlers
        private void dispatchTouchWnd(CmdNTouch _tch)
        {
            CmdTouchWnd cmd = CmdTouchWnd.init(_tch);

            // Focus is chosen only when a touch begins, and moves and ends go to that same zone. A
            // sequence that began on no zone is dropped.
            if (cmd is CmdTouchWndBegins)
            {
                this.zoneFocused = (Window.stage as WndTransform).getFocusedZone(cmd as CmdTouchWndBegins);
            }

            if (null != this.zoneFocused)
            {
                (this.zoneFocused as ITouchDispatcher).dispatchTouch(cmd);
            }
        }
        #endregion


        #region .onCmdNUpdate()
        public void onCmdNUpdate()
        {
            CmdNTouch tch = null;

            if (Application.platform == RuntimePlatform.Android
                || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                tch = this.handleTouchInput();
            }
            else
            {
                tch = this.handleMouseInput();
            }

            if (null != tch) { this.dispatchTouchWnd(tch); }

            // is not running on mobile  -->  "check of [ctrl]+[s] to dump" is needed
            if (Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.WindowsEditor)
            {
                debugCheckCtrlS();
            }

            // is running on mobile  -->  "check of stage.keyDown.keyCode.BACK(to terminate game?)" is needed
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKey(KeyCode.Escape))
                {
                    // Edge detection: the command fires on the first frame Escape is held, not on
                    // every frame it stays down.
                    if (!this.bAndroidBackButPressed)
                    {
                        FW.dispatchCmd(CmdInputAndroidHardButtonDown.init(
                            CmdInputAndroidHardButtonDown.BUTTON_ID.BACK_BUTTON
                            ));
                    }

                    this.bAndroidBackButPressed = true;
                }
                else
                {
                    this.bAndroidBackButPressed = false;
                }
            }
        }

        private void debugCheckCtrlS()
        {
            bool ctrl = Input.GetKey(KeyCode.LeftControl);
            bool s = Input.GetKey(KeyCode.E);

            // Logs once when both keys become held together, not on every frame they stay held.
            if (ctrl && s)
            {
                if (!this.prevCtrl || !this.prevS)
                {
                    Debug.Log("saveDump");
                }
            }

            prevCtrl = ctrl;
            prevS = s;
        }

        bool prevCtrl = false;
        bool prevS = false;

        private CmdNTouch handleTouchInput()
        {
            // prevTime is updated even on frames with no touch, so elapsed time is the time since
            // the previous call.
            float tmNow = Time.time;
            float tmElapsed = tmNow - this.prevTime;
            this.prevTime = tmNow;

            if (Input.touchCount == 0) { return null; }

            Touch tch0 = Input.GetTouch(0);

            switch (tch0.phase)
            {
                case UnityEngine.TouchPhase.Stationary:
                    {
                        return CmdNTouch.init(
                            new Vector2(tch0.position.x, tch0.position.y), Vector2.zero, tmElapsed,
                            TOUCH_STATE.TOUCH_STATIONARY
                            );
                    }
            }

            Vector2 scrPos, scrDlt;

            if (UnityEngine.TouchPhase.Moved == tch0.phase)
            {
                scrPos = tch0.position;
                // The delta comes from the previously built touch command and is read before
                // CmdNTouch.init can overwrite it; with no earlier command it is zero.
                scrDlt = (null == CmdSingleton<CmdNTouch>.@get() ? Vector2.zero :
                    (scrPos - CmdSingleton<CmdNTouch>.@get().getTouchScreen()));
            }
            else
            {
                scrDlt = Vector2.zero;
            }
            // Began maps to begins and Moved to moved; every other remaining phase, such as Ended
            // or Canceled, maps to ends.
            TOUCH_STATE ts = (UnityEngine.TouchPhase.Began == tch0.phase) ? TOUCH_STATE.TOUCH_BEGINS :
                (UnityEngine.TouchPhase.Moved == tch0.phase) ? TOUCH_STATE.TOUCH_MOVED :
                TOUCH_STATE.TOUCH_ENDS;

            return CmdNTouch.init(tch0.position, scrDlt, tmElapsed, ts);
        }

        private CmdNTouch handleMouseInput()
        {
            CmdNTouch ret = null;

            bool bCurLBtnDown = Input.GetMouseButton(0);
            // Runs while the button is held and once more on the release frame, which reports
            // ends.
            if (bCurLBtnDown || this.bPrevLBtnDown)
            {
                // A fresh press clears prevTouch, so its begins command has zero delta and zero
                // elapsed time.
                if (!this.bPrevLBtnDown) { this.prevTouch = null; }

                Vector2 scrPos = Input.mousePosition;
                // Arguments are evaluated before init runs, so the delta uses the previous
                // command's position. Example: a press at (100, 50) gives begins with delta 0; the
                // next frame at (110, 50) gives moved with delta (10, 0); the release gives ends.
                ret = CmdNTouch.init((Vector2)Input.mousePosition,
                    this.prevTouch == null ? Vector2.zero : (scrPos - this.prevTouch.getTouchScreen()),
                    this.prevTouch == null ? 0 : (Time.time - this.prevTime),
                    bCurLBtnDown ? 
                        (this.bPrevLBtnDown ? TOUCH_STATE.TOUCH_MOVED : TOUCH_STATE.TOUCH_BEGINS) : 
                        TOUCH_STATE.TOUCH_ENDS
                    );
            }

            this.bPrevLBtnDown = bCurLBtnDown;
            this.prevTime = Time.time;

            return this.prevTouch = ret;
        }
        #endregion


        #region propertys --- pseudo-MouseEvent, hardButton-events
        private ITouchZone zoneFocused;

        private bool bAndroidBackButPressed = false; // temp solution
        private bool bPrevLBtnDown = false;

        private CmdNTouch prevTouch;
        private float prevTime;
        #endregion
    }
}
