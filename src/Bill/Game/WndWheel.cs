/*
 * Runs a vertical scroll wheel whose position fPos drives both a scrolling scale texture and four
 * wrapping number labels. Dragging or flinging the wheel on the viewer's turn turns position
 * changes into CmdCueDeltaAngleReq commands. An incoming CmdCueAngleSetReq moves the wheel without
 * sending one back. setPos1d is the single place that changes fPos, and both the tween and the
 * touch handlers call it. Turn commands attach the window only while the viewer holds the turn.
 */
using UnityEngine;

using Shared;
using Framework.Tweener;
using Bill.Game;

using Framework;

namespace Bill.Game
{
    public class WndWheel : Window
    {
        /// <summary>
        /// Duration in seconds of the inertial spin started on release.
        /// </summary>
        private float timeSpin = 2.6f;

        /// <summary>
        /// Speed in wheel units per second: a release faster than this starts a spin, and a spin
        /// whose step falls below it is stopped.
        /// </summary>
        private float maxVel = 150;

        private float texWidthDivHeight = 0.48f;

        private static Framework.MyVector2 point0;
        /// <summary>
        /// Read once from Util.scaleX when the type initialises, and shared by every instance.
        /// </summary>
        static private float ratio = Util.scaleX;

        private IGuiTexture scala;
        private IGuiTexture backgr;

        private float fPos;

        /// <summary>
        /// Angle in radians from the previous CmdCueAngleSetReq, used to turn each new angle into a
        /// delta.
        /// </summary>
        private float lastAngleRndacc;

        private IGuiText lbl0;
        private IGuiText lbl1;
        private IGuiText lbl2;
        private IGuiText lbl3;

        /// <summary>
        /// Converts wheel movement into cue angle; a wheel move of 10 units sends a delta of
        /// 0.0012.
        /// </summary>
        private float cueSpinCoeff = 0.00012f;

        public WndWheel(uint _z) :
            base(0, _z)
        {
            positioning();

            // This reduces to scala.sizes.x / 0.48, so a scaled width of 62 gives a cell height of
            // about 129.2. positioning must run first so that scala exists and its sizes are
            // already scaled.
            scalaCellHeight = scala.sizes.y / (1f * scala.sizes.y / scala.sizes.x * texWidthDivHeight);

            FW.addCmdListener<CmdCueAngleSetReq>(onCmdNCueAngleSet);

            (addTouchZoneGuiTexture(backgr) as ITouchDispatcher).addTouchListener<CmdTouchWnd>(onTouch);
            // Draws the labels at position 0 with no command sent, because fPos already equals 0.
            setPos1d(0);
		
		    FW.addCmdListener<CmdNTurnBegins>((_c) => {
                // Attached only when the starting turn belongs to the viewer.
                trnsfrm.hasParent = _c.getIsTurnOnViewer();
		    });
		
        	FW.addCmdListener<CmdNTurnEnds>((_c) => {
                trnsfrm.hasParent = false;
		    });
        }
        
        
        public static float getWidthPxl()
        {
            return 62 * ratio;
        }
        public static Framework.MyVector2 getPoint0()
        {
            return point0;
        }

        private void onCmdNCueAngleSet(CmdCueAngleSetReq _cmd)
        {
            switch(_cmd.getTouchState())
            {
                case TOUCH_STATE.TOUCH_BEGINS:
                    // A new external drag stops any running spin and records its starting angle.
                    Tweener.removeTween(setPos1d);
                    lastAngleRndacc = _cmd.getAngleRad();
                    break;
                default:
                    // Each angle change of 0.001 rad moves the wheel by 4 units. The extra
                    // argument makes setPos1d skip its CmdCueDeltaAngleReq, so the cue is not
                    // moved twice.
                    setPos1d(fPos + (_cmd.getAngleRad() - lastAngleRndacc) * 4000f, 1);
                    lastAngleRndacc = _cmd.getAngleRad();
                    break;
            }
        }

        private float __avel;

        private void onTouch(CmdTouchWnd tch)
        {
            // Touches are ignored unless it is the viewer's turn.
            if (!BillSM.getIsTurnOnViewer()) return;
            if (tch.getTouch().getTouchState() == TOUCH_STATE.TOUCH_BEGINS)
            {
                __avel = 0;
                Tweener.removeTween(setPos1d);
            }
            else if (tch.getTouch().getTouchState() == TOUCH_STATE.TOUCH_MOVED)
            {
                // The screen delta is normalised to a 480-unit screen height, so the drag speed
                // does not depend on resolution.
                float dy = tch.getTouch().getDeltaTouchScreen().y / GuiView.WndSizes.sh * 480;
                __avel = dy / tch.getTouch().getDeltaTime();
                setPos1d(fPos - dy);
            }
            else if (tch.getTouch().getTouchState() == TOUCH_STATE.TOUCH_ENDS)
            {
                if (Mathf.Abs(__avel) > maxVel)
                {
                    // A fling moves the wheel by the distance an ease-out-sine curve covers from
                    // the release speed over timeSpin; slower releases just stop.
                    float dy = Transition.easeOutSineLength(__avel, timeSpin);
                    Tweener.addTween(new TweenParams(fPos, fPos - dy, timeSpin, Transition.Type.EASE_OUT_SINE, setPos1d));
                }
            }
        }
        
        private void setPos1d(float _fPos, object _bCuePosNotAffected = null)
        {
            // Any non-null second argument suppresses the cue command. Otherwise the old position
            // minus the new one is sent, scaled by cueSpinCoeff.
            if (_fPos != fPos && _bCuePosNotAffected == null)
            {
                FW.dispatchCmd(CmdCueDeltaAngleReq.init(cueSpinCoeff * (fPos - _fPos)));
            }

            // Stops the running spin once a step per frame falls below maxVel. For example, a step
            // of 2 units over 0.016 s is 125 units/s, which ends the tween.
            if (fPos != _fPos && Mathf.Abs(fPos - _fPos) / Time.deltaTime < maxVel)
            {
                Tweener.removeTween(setPos1d);
            }

            fPos = _fPos;
            // The texture's vertical offset follows fPos as a fraction of the scale's height, so
            // the texture scrolls with the labels.
            scala.setURange(1, texWidthDivHeight, 0, fPos / scala.sizes.y);
            placeText(lbl0, 0);
            placeText(lbl1, 1);
            placeText(lbl2, 2);
            placeText(lbl3, 3);
        }

        private float scalaCellHeight;

        private void placeText(IGuiText _tf, int _num)
        {
            float top = 100 * ratio;
            // The four labels wrap within a band that is four cells tall below top.
            float bottom = top - 4 * scalaCellHeight;
            float fy = -fPos + _num * scalaCellHeight - 28 * ratio;
            float a = (fy - bottom) / (top - bottom);
            // Taking the fractional part of a wraps the label back into the band. While a stays in
            // [0,1), ry equals fy; each whole wrap shifts ry by 4*scalaCellHeight.
            float ry = bottom + ((a - Mathf.FloorToInt(a)) * (top - bottom));
            _tf.trnsfrm.localPosition = new Framework.MyVector2(_tf.trnsfrm.localPosition.x, ry / Screen.height, CoordSpace.CS_VIEWPORT);

            // Every wrap advances the label by four cells. The fractional step then maps any
            // cellnum, negative ones included, to 0..45 in steps of 5: cellnum 12 gives 10 and
            // cellnum -3 gives 35.
            int cellnum = -Mathf.FloorToInt(a) * 4 + _num;
            float cellActualValue = cellnum / 10f;
            float aaa = cellActualValue - Mathf.FloorToInt(cellActualValue);
            int setVal = Mathf.RoundToInt(aaa * 10) * 5;

            _tf.text = setVal.ToString();

            Color col = _tf.material.color;
            // Alpha is 1 at the band's centre and falls linearly to 0 at its top and bottom edges,
            // clamped to [0,1].
            col.a = Mathf.Min(1, Mathf.Max(0, 1 - Mathf.Abs(((ry - 0.5f * (top + bottom)) / (0.5f * (top - bottom))))));
            _tf.material.color = col;
        }

        private void positioning()
        {
            IGuiTransform glass_t = trnsfrm.FindGui("glass");
            glass_t.guiTexture.sizes *= ratio;

			backgr = trnsfrm.FindGui("CueWheelBack").guiTexture;
           	backgr.sizes *= ratio;

            scala = trnsfrm.FindGui("scala3d").guiTexture;
			scala.sizes *= ratio;
			scala.trnsfrm.localPosition = MyVector2.@set(10 * ratio, 0, CoordSpace.CS_SCREEN);

            lbl0 = trnsfrm.FindGui("lbl0").guiText;
            lbl0.material.color = Color.black;
            lbl0.fontSize = (int)(25f * ratio);
			// The y of each label is set to NaN here; placeText later writes a y while keeping
			// this x.
			lbl0.trnsfrm.localPosition = MyVector2.@set(5 * ratio, float.NaN, CoordSpace.CS_SCREEN);

            lbl1 = trnsfrm.FindGui("lbl1").guiText;
            lbl1.material.color = Color.gray;
            lbl1.fontSize = (int)(18f * ratio);
            lbl1.trnsfrm.localPosition = MyVector2.@set(5 * ratio, float.NaN, CoordSpace.CS_SCREEN);

            lbl2 = trnsfrm.FindGui("lbl2").guiText;
            lbl2.material.color = Color.black;
            lbl2.fontSize = (int)(25f * ratio);
            lbl2.trnsfrm.localPosition = MyVector2.@set(5 * ratio, float.NaN, CoordSpace.CS_SCREEN);

            lbl3 = trnsfrm.FindGui("lbl3").guiText;
            lbl3.material.color = Color.gray;
            lbl3.fontSize = (int)(18f * ratio);
            lbl3.trnsfrm.localPosition = MyVector2.@set(5 * ratio, float.NaN, CoordSpace.CS_SCREEN);
			
			// Places the window against the right screen edge, half the background width in from
			// it, and centred vertically.
			trnsfrm.position = MyVector2.@set(1 - (backgr.sizes.x * 0.5f / Screen.width), 0.5f);
			
			// The shared point lies half of getWidthPxl left of the window, converted to viewport
			// units; the last wheel constructed sets it.
			point0 = trnsfrm.localPosition - MyVector2.@set(getWidthPxl() / 2, 0, CoordSpace.CS_SCREEN).convert(CoordSpace.CS_VIEWPORT);
        }
    }
}
