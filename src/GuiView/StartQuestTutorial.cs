/*
 * Listens for central notifications. For the three start-quest position texts, it replaces any
 * running start-quest tutorial with StartQuestTutorial1, 2 or 3 and opens that tutorial's menu.
 * The end of a game mode destroys the current one, and tutorial holds at most one at a time.
 */
using Bill.Game;

namespace GuiView
{
    public class StartQuestTutorial
    {
        private StartQuestTutorialBase tutorial;

        public StartQuestTutorial()
        {
            Framework.FW.addCmdListener<CmdDisplayNotification>(onCmdDisplayNotification);
            Framework.FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
        }

        /// <summary>
        /// Also destroys the current tutorial, which drops the listeners that tutorial registered.
        /// </summary>
        public void destroy()
        {
            Framework.FW.removeCmdListener<CmdDisplayNotification>(onCmdDisplayNotification);
            Framework.FW.removeCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
       
            if (tutorial != null)
            {
                tutorial.destroy();
                tutorial = null;
            }
        }

        private void onCmdDisplayNotification(CmdDisplayNotification _cmd)
        {
            if (_cmd.getType() != NotificationType.CENTRAL) return;

            // Any central notification, even one with an unmatched text, destroys the current
            // tutorial first, so an unmatched text leaves none running.
            if (tutorial != null)
            {
                tutorial.destroy();
                tutorial = null;
            }

            if (_cmd.getText() == "Position_0_0_1")
            {
                tutorial = new StartQuestTutorial1();
            }
            else if (_cmd.getText() == "Position_0_0_2")
            {
                tutorial = new StartQuestTutorial2();
            }
            else if (_cmd.getText() == "Position_0_0_3")
            {
                tutorial = new StartQuestTutorial3();
            }

            if (tutorial != null)
            {
                tutorial.showMenu();
            }
        }

        private void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
        {
            if (tutorial != null)
            {
                tutorial.destroy();
                tutorial = null;
            }
        }
    }
}
