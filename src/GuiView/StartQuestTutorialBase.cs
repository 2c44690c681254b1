/*
 * Shared state for the start-quest tutorials: the menu and the current tip. StartQuestTutorial
 * drives each tutorial through showMenu and destroy.
 */
using Bill.Ui;
using Framework;
using Bill.Game;

namespace GuiView
{
    public abstract class StartQuestTutorialBase
    {
        protected TutorialMenu startMenu;
        protected IWndTransform currTip;

        public abstract void destroy();
        public abstract void showMenu();

        public StartQuestTutorialBase()
        {
        }
    }
}
