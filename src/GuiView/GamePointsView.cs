/*
 * Drives the quest progress area of the game top bar: a label, a multiplier label and two
 * overlapping progress bars, all refreshed from quest-state commands. The constructor places and
 * scales the widgets, then registers for quest-state and viewer-ball-type commands. Each
 * quest-state command is routed by its state to one setter, which fills the bars and rewrites the
 * labels. The viewer's ball group, remembered from the ball-type command, decides which bar shows
 * which group's count in the eight-ball state. In the two-sided states the second bar fills from
 * the opposite end, so each side's bar reaches at most half the width.
 */
using UnityEngine;

using Rules;
using BallType = Bill.Game.BallType;
using Framework;
using Bill.Game;

namespace GuiView
{
    public class GamePointsView
    {
        /// <summary>
        /// Main bar, filled with setProgress; every state uses it, and some setters also swap its
        /// texture.
        /// </summary>
        private ProgressBar2 progress1;

        private bool prg2 = false;
        /// <summary>
        /// Second bar at the same spot as progress1, filled with setProgressInv; only the two-sided
        /// states use it, and activateProgress2(false) resets it to zero.
        /// </summary>
        private ProgressBar2 progress2;

        private IGuiTransform tf;
        private IGuiTransform tfMp;
        private IGuiTransform backRect;
        private float ratio;

        private IWndTransform pWnd;

        /// <summary>
        /// Viewer's ball group. It ignores black-ball changes, so it keeps the group chosen earlier
        /// in the rack.
        /// </summary>
        private BallType vwrBallType;

        /// <summary>
        /// Last known counts for each side in the versus state. Each command reports only one side,
        /// so the other side's count is kept here to rebuild the "you : opp" label.
        /// </summary>
        private int prgMy;
        private int prgOpp;

        /// <summary>
        /// positioning must run before activateProgress2, because it creates progress2, which
        /// activateProgress2 writes to.
        /// </summary>
        public GamePointsView(IWndTransform _pWnd, float _ratio)
        {
            pWnd = _pWnd;
            ratio = _ratio;
            positioning();

            activateProgress2(false);

            FW.addCmdListener<CmdNQuestStateChanged>(onCmdNQuestStateChanged);
            FW.addCmdListener<Bill.Game.CmdNVwrBallTypeChanged>(onCmdNVwrBallTypeChanged);
        }

        private void positioning()
        {
            float screenW = Screen.width;
            float screenH = Screen.height;

            MyVector2 v = new MyVector2();

            IGuiTransform prg1 = pWnd.FindGui("progress_bar_green");
            Shared.UsefulFunc.scaleRect(prg1.guiTexture, ratio);
            // Pixel offsets scaled by ratio are turned into viewport fractions by dividing by the
            // screen size, then half the scaled texture size is added. With ratio 1, screen width
            // 1000 and texture width 200, x = 0.5 - 0.354 + 0.1 = 0.246.
            v.Set(0.5f - 354.0f * ratio / screenW + prg1.guiTexture.sizes.x/2.0f/screenW, 1.0f - 68.0f * ratio / screenH + prg1.guiTexture.sizes.y / 2.0f / screenH);
            prg1.localPosition = v;


            IGuiTransform prg2 = pWnd.FindGui("progress_bar_green2");
            Shared.UsefulFunc.scaleRect(prg2.guiTexture, ratio);
            // Both bars share one position, so the inverse fill of the second bar appears to grow
            // from the far end of the same track.
            prg2.localPosition = v;

            progress1 = new ProgressBar2(prg1.guiTexture);
            progress2 = new ProgressBar2(prg2.guiTexture);

            activateProgress2(false);

            backRect = pWnd.FindGui("point_bar");
            Shared.UsefulFunc.scaleRect(backRect.guiTexture, ratio);
            v.Set(0.5f - 350.0f * ratio / screenW + backRect.guiTexture.sizes.x / 2.0f / screenW, 1.0f - 65.0f * ratio / screenH + backRect.guiTexture.sizes.y / 2.0f / screenH);
            backRect.localPosition = v;

            tf = pWnd.FindGui("pointTf");
            tf.guiText.fontSize = (int)(32.0f * ratio);
            // The two labels share a baseline 15 scaled pixels below the top, with the multiplier
            // label 240 scaled pixels to the right.
            v.Set(0.5f - 350.0f * ratio / screenW, 1.0f - 15.0f * ratio / screenH);
            tf.localPosition = v;

            tfMp = pWnd.FindGui("pointMp");
            tfMp.guiText.fontSize = (int)(32.0f * ratio);
            v.Set(0.5f - 110.0f * ratio / screenW, 1.0f - 15.0f * ratio / screenH);
            tfMp.localPosition = v;
        }

        private void onCmdNQuestStateChanged(CmdNQuestStateChanged _cmd)
        {
            // States with no case here leave the bars and labels as they were; only font size and
            // backdrop visibility below are updated.
            switch (_cmd.getState())
            {
                case QuestInfoType.STATE_NONE:
                    setNone();
                    break;
                case QuestInfoType.STATE_BALLS:
                    setBalls(_cmd.getN(), _cmd.getMax());
                    break;
                case QuestInfoType.STATE_POINTS:
                    setPoints(_cmd.getN(), _cmd.getMax(), _cmd.getMp());
                    break;
                case QuestInfoType.STATE_SHOOTS:
                    setLastShoots(_cmd.getN(), _cmd.getMax());
                    break;
                case QuestInfoType.STATE_VS:
                    setVsBalls(_cmd.getN(), _cmd.getMax(), _cmd.getPos());
                    break;
                case QuestInfoType.STATE_8KA:
                    set8kaBalls(_cmd.getN(), _cmd.getMax(), _cmd.getPos());
                    break;
            }

            IGuiText tmpTf = tf.guiText;
            // Points states use a smaller font for both labels, 24 instead of 32 scaled pixels;
            // with ratio 1.5 that is 36 instead of 48.
            int fSize = _cmd.getState() == QuestInfoType.STATE_POINTS || _cmd.getState() == QuestInfoType.STATE_POINTS2 ? (int)(24.0f * ratio) : (int)(32.0f * ratio);
            tfMp.guiText.fontSize = fSize;
            tmpTf.fontSize = fSize;
            // The bar backdrop is hidden only in STATE_NONE.
            backRect.guiTexture.enabled = _cmd.getState() != QuestInfoType.STATE_NONE;
        }

        private void setText(string text)
        {
            tf.guiText.text = text;
        }

        private void setMpText(string _text)
        {
            // An empty string also hides the multiplier label, so states without a multiplier show
            // nothing there.
            tfMp.guiText.enabled = _text != string.Empty;
            tfMp.guiText.text = _text;
        }

        private void setNone()
        {
            activateProgress2(false);
            setText(string.Empty);
            setMpText(string.Empty);

            // Resets the state to empty: both bars at zero and both labels blank.
            progress1.setProgress(0);
        }

        private void setPoints(int _curr, int _need, int _mp)
        {
            activateProgress2(false);
            setMpText(GameLocalize.GetText("mp")   + ": x" + _mp.ToString());
            progress1.setTexture(BehaviourScript.get().game_screen_prg);
            float n = (float)_curr / (float)_need;
            // The bar is capped at full while the label shows the raw counts, so 1200 of 1000
            // gives a full bar and the label "1200/1000".
            if (n > 1.0f) n = 1.0f;
            setText(GameLocalize.GetText("points") + ": " + _curr.ToString() + "/" + _need.ToString());
            progress1.setProgress(n);
        }

        private void setBalls(int _curr, int _need)
        {
            activateProgress2(false);
            setMpText(string.Empty);
            progress1.setTexture(BehaviourScript.get().game_screen_prg);
            float n = (float)_curr / (float)_need;
            if (n > 1.0f) n = 1.0f;
            setText(GameLocalize.GetText("balls")  + ": " + _curr.ToString() + "/" + _need.ToString());
            progress1.setProgress(n);
        }

        private void setLastShoots(int _last, int _total)
        {
            activateProgress2(false);
            setMpText(string.Empty);
            // Both values are shifted up by one before dividing. For 3 left out of 9, n = 4/10 =
            // 0.4, which picks the yellow texture (above 0.25, not above 0.5), and the label shows
            // 4.
            float n = (float)(_last + 1) / (float)(_total + 1);
            if (n > 1.0f) n = 1.0f;

            if (n > 0.5f)
                progress1.setTexture(BehaviourScript.get().game_screen_prg_green);
            else if (n > 0.25f)
                progress1.setTexture(BehaviourScript.get().game_screen_prg_yellow);
            else
                progress1.setTexture(BehaviourScript.get().game_screen_prg_red);

            setText(GameLocalize.GetText("lastShots") + ": " + (_last + 1).ToString() );
            progress1.setProgress(n);
        }

        private void setVsBalls(int _my, int _need, string _pos)
        {
            activateProgress2(true);
            progress1.setTexture(BehaviourScript.get().game_screen_prg);
            float n = (float)_my / (float)_need;
            // Halving caps each side at half the bar, so the two sides meet in the middle; 3 of 8
            // gives 0.1875.
            n /= 2;

            // Any position other than "left" counts as the opponent, fills the inverse bar and
            // updates prgOpp.
            if (_pos == "left")
            {
                prgMy = _my;
                progress1.setProgress(n);
            }
            else
            {
                prgOpp = _my;
                progress2.setProgressInv(n);
            }

            setMpText(string.Empty);
            setText(GameLocalize.GetText("you") + "        " + prgMy.ToString() + " : " + prgOpp.ToString()
                + "        " + GameLocalize.GetText("opp"));
        }

        private void onCmdNVwrBallTypeChanged(Bill.Game.CmdNVwrBallTypeChanged _cmd)
        {
            // Black-ball commands are skipped so the solid or stripe group stays known when a
            // player moves on to the black.
            if (_cmd.getBallType() == Bill.Game.BallType.BLACK || _cmd.getBallType() == Bill.Game.BallType.OPP_BLACK)
                return;

            vwrBallType = _cmd.getBallType();
        }

        private void set8kaBalls(int _my, int _need, string _type)
        {
            activateProgress2(true);

            progress1.setTexture(BehaviourScript.get().game_screen_prg);

            float n = (float)_my / (float)_need;
            n /= 2;

            // A solid count goes on the viewer's bar when the viewer holds MONOCHROMATIC and
            // otherwise on the opponent's bar; stripe does the reverse. Any other type changes no
            // bar.
            if (_type == "solid")
            {
                if (vwrBallType == Bill.Game.BallType.MONOCHROMATIC)
                {
                    progress1.setProgress(n);
                }
                else
                {
                    progress2.setProgressInv(n);
                }
            }
            else if (_type == "stripe")
            {
                if (vwrBallType == Bill.Game.BallType.MONOCHROMATIC)
                {
                    progress2.setProgressInv(n);
                }
                else
                {
                    progress1.setProgress(n);
                }
            }

            setText(GameLocalize.GetText("you") + ":");
            setMpText(GameLocalize.GetText("opp") + ":      .");
        }

        private void activateProgress2(bool _b)
        {
            prg2 = _b;

            // Turning the second bar off also empties it, so a two-sided display leaves nothing
            // behind when a single-bar state follows.
            if (!prg2) progress2.setProgressInv(0);
        }
    }
}
