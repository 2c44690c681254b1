/*
 * Opens the TutorialMenu with the tut1 texts. After its button is pressed, it shows an aim tip,
 * then a precise-aim tip on the first cue rotation and a slide tip on the first fine rotation. It
 * removes the tip when the turn ends. nShoot counts ended turns, so neutral notifications restart
 * the stage only while at most one turn has ended.
 */
using Bill.Game;
using Framework;

namespace GuiView
{
    public class StartQuestTutorial2 : StartQuestTutorialBase
    {
        /// <summary>
        /// Counts CmdNTurnEnds since the last restart and is reset to 0 when a neutral notification
        /// restarts the stage.
        /// </summary>
        private int nShoot;

        public StartQuestTutorial2()
        {
        }

        public override void destroy()
        {
            FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate2);
            FW.removeCmdListener<CmdCueDeltaAngleReq>(onCueRotateDelta);
            FW.removeCmdListener<CmdNTurnEnds>(onCueStateChanged2);
            FW.removeCmdListener<CmdDisplayNotification>(onCmdNotification2);
            if (currTip != null)
            {
                currTip.hasParent = false;
                currTip = null;
            }
            if (startMenu != null)
            {
                startMenu.trnsfrm.hasParent = false;
                ((IEventDispatcher)(startMenu.trnsfrm)).removeEventListener<EventButPressed>(onEventButPressed2);
                startMenu = null;
            }
        }

        public override void showMenu()
        {
            IWndTransform t = Bill.Ui.WndGame.get().FindWnd("TutorialMenu");
            t.hasParent = true;
            startMenu = t.window as TutorialMenu;
            startMenu.setMenuContent(TutorialDesc.GetText("tut1Title"), TutorialDesc.GetText("tut1Desc"), TutorialDesc.GetText("tut0But"), TutorialScript.get().firstMenuIco);
            ((IEventDispatcher)(startMenu.trnsfrm)).addEventListener<EventButPressed>(onEventButPressed2);
        }

        private void onEventButPressed2(EventButPressed _ev)
        {
            if (startMenu != null)
            {
                ((IEventDispatcher)(startMenu.trnsfrm)).removeEventListener<EventButPressed>(onEventButPressed2);
                startMenu = null;
            }
            FW.addCmdListener<CmdCueAngleSetReq>(onCueRotate2);

            if (currTip != null)
            {
                currTip.hasParent = false;
                currTip = null;
            }

            // _ev is null on a restart from onCmdNotification2, which places the aim tip at 80,350
            // rather than 150,270.
            if (_ev == null)
            {
                currTip = GameTipsShow.showAimTip(80, 350, TutorialDesc.GetText("Shot"));
            }
            else
            {
                currTip = GameTipsShow.showAimTip(150, 270, TutorialDesc.GetText("Shot"));
            }
            FW.addCmdListener<CmdDisplayNotification>(onCmdNotification2);
            FW.addCmdListener<CmdNTurnEnds>(onCueStateChanged2);
        }

        private void onCmdNotification2(CmdDisplayNotification _cmd)
        {
            // After two turn ends nShoot is 2 and later notifications are ignored. After one it is
            // 1, so a neutral notification still restarts the stage and resets the count.
            if (nShoot > 1) return;

            if (_cmd.getType() != NotificationType.NEUTRAL) return;

            nShoot = 0;
            onEventButPressed2(null);
        }

        private void onCueRotate2(CmdCueAngleSetReq _ev)
        {
            FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate2);

            currTip.hasParent = false;
            currTip = null;

            // The fine-rotation listener is added only here, so the slide tip appears only after a
            // full rotation has been seen.
            FW.addCmdListener<CmdCueDeltaAngleReq>(onCueRotateDelta);

            currTip = GameTipsShow.showPreciseTip();
        }

        private void onCueRotateDelta(CmdCueDeltaAngleReq _ev)
        {
            FW.removeCmdListener<CmdCueDeltaAngleReq>(onCueRotateDelta);

            currTip.hasParent = false;
            currTip = null;

            currTip = GameTipsShow.showSlideTip();
        }

        private void onCueStateChanged2(CmdNTurnEnds _e)
        {
            // The count grows whether or not the stage restarts. onCueRotateDelta is removed as
            // well in case the turn ended before any fine rotation.
            nShoot++;
            FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate2);
            FW.removeCmdListener<CmdCueDeltaAngleReq>(onCueRotateDelta);

            if (currTip != null)
            {
                currTip.hasParent = false;
                currTip = null;
            }
        }
    }
}
