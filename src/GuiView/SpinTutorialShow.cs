/*
 * Runs the spin tutorial as a chain. The first cue rotation shows a spin tip, and a white-sphere
 * touch swaps it for the Spin2 aim tip. A spin change then shows the Spin3 tip, and the next touch
 * removes it and calls endFunc. Progress is tracked by which handler
 * WndSpinner.onWhiteSphereTouched holds, and currTip holds the single visible tip. A turn ending
 * first destroys everything without calling endFunc.
 */
using UnityEngine;
using Framework;
using Bill.Ui;
using Bill.Game;

namespace GuiView
{
public class SpinTutorialShow {

    public SpinTutorialShow(SpinTutorial.CallbackComplete _endFunc) {
        endFunc = _endFunc;
    }

    public void destroy() {
        endFunc = null;
        // Removes each listener the chain adds and clears the static spinner callback and endFunc,
        // so it can run at any stage.
        FW.removeCmdListener<CmdNTurnEnds>(onCueStateChanged1);
        FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate1);
        if (currTip != null) {
            currTip.hasParent = false;
            currTip = null;
        }
        FW.removeCmdListener<CmdNSpinChanged>(onCmdNSpinChanged);
        WndSpinner.onWhiteSphereTouched = null;
    }

    public void showMenu() {
        FW.addCmdListener<CmdNTurnEnds>(onCueStateChanged1);
        FW.addCmdListener<CmdCueAngleSetReq>(onCueRotate1);
    }

    private void onCueStateChanged1(CmdNTurnEnds _e) {
        destroy();
    }

    private void onCueRotate1(CmdCueAngleSetReq _cmd) {
        // Listening stops after the first rotation, so the spin tip is shown once from here.
        FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate1);
        showSpinTip();
    }

    private void showSpinTip() {
        currTip = GameTipsShow.showSpineTip();
        WndSpinner.onWhiteSphereTouched = onWhiteSphereTouchedBegin;
    }

    private void onWhiteSphereTouchedBegin(bool _start) {
        if (currTip != null) {
            currTip.hasParent = false;
            currTip = null;
        }
        WndSpinner.onWhiteSphereTouched = onWhiteSphereTouchedBefor;
        currTip = GameTipsShow.showAimTip(400f, 280f, TutorialDesc.GetText("Spin2"));
        FW.addCmdListener<CmdNSpinChanged>(onCmdNSpinChanged);
    }

    /// <summary>
    /// A further touch before any spin change drops the Spin2 tip and returns to the spin tip with
    /// the Begin handler armed again.
    /// </summary>
    private void onWhiteSphereTouchedBefor(bool _start) {
        if (currTip != null) {
            currTip.hasParent = false;
        }
        currTip = null;
        showSpinTip();
    }

    private void onCmdNSpinChanged(CmdNSpinChanged _cmd) {
        if (currTip != null) {
            currTip.hasParent = false;
            currTip = null;
        }
        FW.removeCmdListener<CmdNSpinChanged>(onCmdNSpinChanged);
        currTip = GameTipsShow.showAimTip(550f, 180f, TutorialDesc.GetText("Spin3"));
        WndSpinner.onWhiteSphereTouched = onWhiteSphereTouchedFin;
    }

    private void onWhiteSphereTouchedFin(bool _start) {
        if (currTip != null) {
            currTip.hasParent = false;
            currTip = null;
        }
        WndSpinner.onWhiteSphereTouched = null;
        if (endFunc != null) endFunc.Invoke();
    }

    private IWndTransform currTip;
    private SpinTutorial.CallbackComplete endFunc;
}
}
