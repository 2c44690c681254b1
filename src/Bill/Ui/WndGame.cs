/*
 * Hosts the game screen and creates its child windows by ID, attaching itself only while the game
 * state is GAME_SCR. The first instance built is kept in a static field, so get() returns its
 * transform from anywhere. On each state change that attaches the window, the Balls child is
 * rescaled against the window's own vertical scale. createChild maps every known child ID to a new
 * window with a fixed number. Any other ID returns null.
 */
using UnityEngine;
using Shared;
using Framework;
using Bill.Game;

namespace Bill.Ui
{
    public class WndGame : Window
    {
        static private WndGame singleton;

        /// <summary>
        /// A WndGame must have been constructed before this is called; later instances do not
        /// replace the first.
        /// </summary>
        static public IWndTransform get() { return singleton.trnsfrm; }

        private Transform transBalls; 

        public WndGame(int _flags, uint _zOrder) :
            base(_flags, _zOrder)
        {
            singleton = singleton ?? this;

            FW.addCmdListener<CmdQGameStateSet>((_cmd) =>
            {
                trnsfrm.hasParent = GameState.GAME_SCR == _cmd.getState();

                if (trnsfrm.hasParent)
                {
                    // The Balls transform is looked up the first time the window attaches and
                    // cached for later state changes.
                    transBalls = transBalls ?? (trnsfrm as GuiTransform).transform.Find("Balls");
                    // Dividing y by the window's lossyScale.y cancels the window's vertical scale,
                    // so Balls ends up with SCALE() on all three axes in world space.
                    transBalls.localScale = new Vector3(BillCamera.SCALE(), BillCamera.SCALE() / (trnsfrm as GuiTransform).transform.lossyScale.y, BillCamera.SCALE());
                }
            });
        }

        public override IWindow createChild(string _childId, int _i)
        {
            switch (_childId)
            {
                case "GadgetsContainer": return new GuiView.GadgetView(109);
                case "PointsContainer": return new GuiView.GamePointsAnim(109);
                case "SkipMenu": return new GuiView.SkipMenuWnd(115);
                case "GameInfo": return new GuiView.GameInfoWnd(110);
                case "AchiveMenu": return new GuiView.AchiveMenuWnd(120);
                case "AchiveCompleteMenu": return new GuiView.AchiveCompleteWnd(120);
                case "MoveInfo": return new GuiView.MoveMenuWnd(110);
                case "MenuLeavePvp": return new GuiView.LeaveGameWnd(140);
                case "LooseDownBar": return new GuiView.LooseDownBar(110);
                case "WinDownBar": return new GuiView.WinDownBar(110);
                case "PvpDownBar": return new GuiView.PvpDownBar(110);
                case "LooseMenu": return new GuiView.MenuGameLoose(120);
				case "LooseMenu1P1": return new GuiView.MenuGameLoose1P1(120);
                case "WinMenu": return new GuiView.MenuGameWin(120);
                case "WinUserContainer": return new GuiView.WinUserContainer(130);

                case "AimTip": return new GuiView.AimTipWnd(130);
                case "SpineTip": return new GuiView.SpineTipWnd(130);
                case "SlideTip": return new GuiView.SlideTipWnd(130);
                case "PreciseTip": return new GuiView.PreciseTipWnd(130);
                case "NextQuestTip": return new GuiView.NextQuestTipWnd(130);
                case "PlaceTip": return new GuiView.PlaceTipWnd(130);
                case "BallTip": return new GuiView.BallTipWnd(130);
                case "PocketTip": return new GuiView.PocketTipWnd(130);

                case "TutorialMenu": return new GuiView.TutorialMenu(112);

                case "SmileContainer": return new GuiView.SmileView(140);
                case "VwrBubble": return new GuiView.SmileBubble(140, true, false);
                case "OppBubble": return new GuiView.SmileBubble(140, false, false);

                // For the windows in this namespace the number is the z order: table 10,
                // highlighted pockets 15 and pocket arrows 16. Balls use 20, obstacles, drawer and
                // cue 30, and wheel, hitter and spinner 50.
                case "tablearea": return new WndTable(10);
                case "Balls": return new WndBalls(20);
                
                case "obstacles": return new WndObstacles(30);
                case "pipiz": return new WndPipiDrawer(30);
                
                case "Cue": return new WndCue(30);

                case "HighlightedPockz": return new WndHighlightedPockets(15);
                case "PocketArrows": return new WndPocketArrows(16);

                case "Wheel": return new WndWheel(50);

                case "Hitter": return new WndHitter(50);
                case "Spinner": return new WndSpinner(50);

                // Any unlisted child ID gets no window.
                default: return null;
            }
        }
    }
}
