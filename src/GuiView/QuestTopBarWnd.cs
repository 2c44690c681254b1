/*
 * Builds the quest top bar window from its prefab. It places the info, skip and restart buttons in
 * a row from the right edge and turns each touch into an EventButPressed carrying that button's
 * id. The buttons show only while the rank level is non-zero, checked at startup and on each
 * CmdRank. It also creates the points view and the ball-type indicator inside this window.
 */
using UnityEngine;
using Framework;
using Bill.Game;

namespace GuiView
{
    public class QuestTopBarWnd : Window
    {		
		/// <summary>
		/// positioning runs first, because it assigns the three button fields that the touch zones
		/// and showInfoButts need.
		/// </summary>
		public QuestTopBarWnd (uint _z) : base (BehaviourScript.get().prefabQuestTopBar, 0, _z)
		{
            // positioning
            positioning();

            // add touch zones                  

            IGuiTexture tex;


            tex = trnsfrm.FindGui("info_but").guiTexture;
            addTouchZoneGuiTexture(tex).addTouchListener<CmdTouchWndBegins>(
                (CmdTouchWndBegins _c) => {

                    // Each touch zone only reports which button was pressed; the handler for that
                    // event decides what happens.
                    trnsfrm.dispatchEvent<EventButPressed>(
                        new EventButPressed((int)ButtonId.INFO_BUT));
            }, 0);


            tex = trnsfrm.FindGui("skip_but").guiTexture;

            addTouchZoneGuiTexture(tex).addTouchListener<CmdTouchWndBegins>(
                (CmdTouchWndBegins _c) =>
                {
                    trnsfrm.dispatchEvent<EventButPressed>(
                        new EventButPressed((int)ButtonId.SKIP_BUT));
                }, 0);

            
            tex = trnsfrm.FindGui("restart_but").guiTexture;

            addTouchZoneGuiTexture(tex).addTouchListener<CmdTouchWndBegins>(
                (CmdTouchWndBegins _c) =>
                {
                    trnsfrm.dispatchEvent<EventButPressed>(
                        new EventButPressed((int)ButtonId.RESTART_BUT));
                }, 0);

            int currA = 0;
            // If no rank has been stored yet, the level counts as 0 and the buttons stay hidden
            // until a CmdRank arrives.
            if (CmdSingleton<CmdRank>.get() != null)
                currA = CmdSingleton<CmdRank>.get().getLevel();

            showInfoButts(currA != 0);

            FW.addCmdListener<CmdRank>(onCmdRank);       

            // Both views are created without keeping a reference here; they act only through the
            // command listeners they register.
            new GamePointsView(trnsfrm, WndSizes.getGameTopBarRatio());

            // селект типа шара
            new SelectBallType2(trnsfrm, WndSizes.getGameTopBarRatio());
		}

        private void positioning()
        {
            MyVector2 v = new MyVector2();
            float screenW = Screen.width;
            float screenH = Screen.height;

            infoBut2 = trnsfrm.FindGui("info_but");
            float ratio = WndSizes.getGameTopBarRatio();
            float pw = 66;
            float ph = 66;
            MyVector2 size = new MyVector2(pw * ratio, ph * ratio, CoordSpace.CS_SCREEN);
            infoBut2.guiTexture.sizes = size;
            // The info button sits 100 scaled pixels from the right edge and each next button 75
            // scaled pixels further left. With ratio 1 and screen width 1000 that gives x = 0.9,
            // 0.825 and 0.75.
            v.Set(1.0f - 100.0f * ratio / screenW, 1.0f - 42.0f * ratio / screenH);
            infoBut2.localPosition = v;

            skipBut = trnsfrm.FindGui("skip_but");
            skipBut.guiTexture.sizes = size;
            v.x -= 75.0f * ratio / screenW;
            skipBut.localPosition = v;

            restartBut = trnsfrm.FindGui("restart_but");
            restartBut.guiTexture.sizes = size;
            v.x -= 75.0f * ratio / screenW;
            restartBut.localPosition = v;
        }

        private void onCmdRank(CmdRank _cmd)
        {
            showInfoButts(_cmd.getLevel() != 0);
        }

        private void showInfoButts(bool _b)
        {
            infoBut2.guiTexture.enabled = _b;
            skipBut.guiTexture.enabled = _b;
            restartBut.guiTexture.enabled = _b;
        }

        /// <summary>
        /// The values are cast to int for EventButPressed and matched back in the top bar script;
        /// COUNT equals the number of buttons, 3.
        /// </summary>
        public enum ButtonId 	
        {
            INFO_BUT = 0,
            SKIP_BUT,
            RESTART_BUT,
            COUNT
        }

        IGuiTransform infoBut2;
        IGuiTransform restartBut;
        IGuiTransform skipBut;
	}

}
