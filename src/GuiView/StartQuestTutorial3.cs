/*
 * Only fills and shows the shared TutorialMenu with the tut2 texts and hides it on destroy. It
 * adds no button or command listeners.
 */
using Bill.Game;
using Framework;

namespace GuiView
{
    public class StartQuestTutorial3 : StartQuestTutorialBase
    {

        public StartQuestTutorial3()
        {
        }

        public override void showMenu()
        {
            IWndTransform t = Bill.Ui.WndGame.get().FindWnd("TutorialMenu");
            t.hasParent = true;
            startMenu = t.window as TutorialMenu;
            // The button label reuses the tut0But text, as the other two tutorials do.
            startMenu.setMenuContent(TutorialDesc.GetText("tut2Title"), TutorialDesc.GetText("tut2Desc"), TutorialDesc.GetText("tut0But"), TutorialScript.get().firstMenuIco);

        }

        public override void destroy()
        {
            if (startMenu != null)
            {
                startMenu.trnsfrm.hasParent = false;
                startMenu = null;
            }
        }
    }
}
