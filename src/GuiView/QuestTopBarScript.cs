/*
 * Handles the quest top bar buttons, using state gathered from commands. It remembers the game
 * mode from the last start request and the text of the last start-info notification, which is
 * cleared when a mode ends. The info button shows that text again along with game-only
 * achievements, and the restart button sends a new start request for the remembered mode.
 */
using UnityEngine;
using Framework;
using Bill.Game;

namespace GuiView
{
    public class QuestTopBarScript
    {
        IWndTransform wnd;

        GameMode lastMode;

        string startInfo = string.Empty;

        public QuestTopBarScript()
        {
            // The button events come from the window named "QuestBar" inside the game top bar.
            wnd = WndTopBarGame.get().FindWnd("QuestBar");
            wnd.addEventListener<EventButPressed>(onTopBarButPressed);

            FW.addCmdListener<CmdDisplayNotification>(onCmdDisplayNotification);
            FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
            FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
        }

        private void onCmdGameModeStartReq(CmdGameModeStartReq _cmd)
        {
            lastMode = _cmd.getMode();
        }

        private void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
        {
            startInfo = string.Empty;
        }

        private void onCmdDisplayNotification(CmdDisplayNotification _cmd)
        {
            if (_cmd.getType() != NotificationType.START_INFO) return;

            startInfo = _cmd.getText();
        }

        private void onTopBarButPressed(EventButPressed _e)
        {
            switch (_e.butId)
            {
                case (int)QuestTopBarWnd.ButtonId.INFO_BUT:
                    // Shows the stored start text again; after a mode has ended this text is
                    // empty.
                    FW.dispatchCmd(CmdDisplayNotification.init(NotificationType.START_INFO, startInfo));

                    FW.dispatchCmd(CmdDisplayAchivements.init(Achive.CmdCurrentAchivements.getGameOnlyAchivements(),
                        DisplayAcniveContext.START_INFO, false));
                    break;
      
                case (int)QuestTopBarWnd.ButtonId.RESTART_BUT:
                    // Restarts with the mode taken from the most recent start request.
                    FW.dispatchCmd(CmdGameModeStartReq.init(lastMode, true));
                    break;
                    
                case (int)QuestTopBarWnd.ButtonId.SKIP_BUT:
                    break;
            }
        }
    }
}
