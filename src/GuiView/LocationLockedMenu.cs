/*
 * Lock overlay that scales its lock bar by the game ratio and centres it in the screen area left
 * of the mode panel.
 */
using Framework;
using Shared;
using Bill.Game;
using UnityEngine;

namespace GuiView
{
    public class LocationLockedMenu : Window
    {
        public LocationLockedMenu() : base(BehaviourScript.get().locationLockedMenu, 0, 0)  
        { 
            positioning();
        } 

        private void positioning()
        {
            float modePanelWidth = WndSizes.getModePanelWidth();
            float screenWidth = Screen.width;

            float ratio = WndSizes.getGameRatio();

            IGuiTransform tfWnd;
            tfWnd = trnsfrm.FindGui("bar_lock");
            tfWnd.guiTexture.scaleRect(ratio);
            // For example, a 1000-pixel-wide screen with a 200-pixel panel gives viewport x 0.4; y
            // is mid-screen.
            tfWnd.localPosition = MyVector2.set((screenWidth - modePanelWidth) / 2/ screenWidth, 0.5f, CoordSpace.CS_VIEWPORT);
        }
    }
}
