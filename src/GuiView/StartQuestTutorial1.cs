/*
 * Opens the shared TutorialMenu with the tut0 texts. Once its button is pressed, it shows an aim
 * tip, swaps it for a slide tip on the first cue rotation and removes the tip when the turn ends.
 * A neutral notification restarts the tip stage with a differently placed aim tip.
 */
using Bill.Game;
using Framework;

namespace GuiView
{
    public class StartQuestTutorial1 : StartQuestTutorialBase
    {
        public StartQuestTutorial1()
        {
        }

        /// <summary>
        /// Can run at any stage, so it removes the three command listeners and the menu listener
        /// and hides whatever is shown.
        /// </summary>
        public override void destroy()
        {
            FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate1);
            FW.removeCmdListener<CmdNTurnEnds>(onCueStateChanged1);
            FW.removeCmdListener<CmdDisplayNotification>(onCmdNotification1);
            if (currTip != null)
            {
                currTip.hasParent = false;
                currTip = null;
            }
            if (startMenu != null)
            {
                startMenu.trnsfrm.hasParent = false;
                ((IEventDispatcher)(startMenu.trnsfrm)).removeEventListener<EventButPressed>(onEventButPressed1);
                startMenu = null;
            }
        }

        public override void showMenu()
        {
            IWndTransform t = Bill.Ui.WndGame.get().FindWnd("TutorialMenu");
            t.hasParent = true;
            startMenu = t.window as TutorialMenu;
            startMenu.setMenuContent(TutorialDesc.GetText("tut0Title"), TutorialDesc.GetText("tut0Desc"), TutorialDesc.GetText("tut0But"), TutorialScript.get().firstMenuIco);
            ((IEventDispatcher)(startMenu.trnsfrm)).addEventListener<EventButPressed>(onEventButPressed1);
        }

        private void onEventButPressed1(EventButPressed _ev)
        {
            if (startMenu != null)
            {
                ((IEventDispatcher)(startMenu.trnsfrm)).removeEventListener<EventButPressed>(onEventButPressed1);
                startMenu = null;
            }
            if (currTip != null)
            {
                currTip.hasParent = false;
                currTip = null;
            }
            FW.addCmdListener<CmdCueAngleSetReq>(onCueRotate1);
            // _ev is null only on a restart from onCmdNotification1, which places the aim tip at
            // 115,130 instead of 215,180.
            if (_ev == null)
            {
                currTip = GameTipsShow.showAimTip(115, 130, TutorialDesc.GetText("Shot"));
            }
            else
            {
                currTip = GameTipsShow.showAimTip(215, 180, TutorialDesc.GetText("Shot"));
            }
            FW.addCmdListener<CmdDisplayNotification>(onCmdNotification1);
            FW.addCmdListener<CmdNTurnEnds>(onCueStateChanged1);
        }

        private void onCmdNotification1(CmdDisplayNotification _cmd)
        {
            // Only neutral notifications restart the tip stage, and they can do so again and again
            // because only destroy removes this listener.
            if (_cmd.getType() != NotificationType.NEUTRAL) return;
            onEventButPressed1(null);
        }

        private void onCueRotate1(CmdCueAngleSetReq _ev)
        {
            FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate1);

            // onEventButPressed1 assigns currTip right after adding this listener.
            currTip.hasParent = false;
            currTip = null;

            currTip = GameTipsShow.showSlideTip();
        }

        private void onCueStateChanged1(CmdNTurnEnds _e)
        {
            // Ending the turn removes the cue listeners and the tip but keeps the notification
            // listener, which can start the tip stage again.
            FW.removeCmdListener<CmdNTurnEnds>(onCueStateChanged1);
            FW.removeCmdListener<CmdCueAngleSetReq>(onCueRotate1);

            currTip.hasParent = false;
            currTip = null;
        }
    }
}
