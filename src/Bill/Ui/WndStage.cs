using System.Collections.Generic;
using UnityEngine;
using Framework;

namespace Bill.Ui
{
    public class WndStage : Window
    {
        public WndStage()  :  base(0, 0)
        {
            FW.addCmdListener<Bill.Game.CmdBankOpen>((_cmd) => {trnsfrm.FindWnd("bank").hasParent = true;});
            FW.addCmdListener<Bill.Game.CmdShopOfPropsOpen>((_cmd) =>
            {
                IWndTransform wtr = trnsfrm.FindWnd("shop");
                wtr.hasParent = true;
                (wtr.window as WndShopsNavigator).onActivateTab(_cmd.getTabID(), _cmd.getListPos());
                FW.dispatchCmd(Bill.Game.CmdShopOfPropsOpened.init());
            });
        }
        static Dictionary<string, int> dj;

        public override IWindow createChild(string _childId, int _i)// _i is a zero based index of repeated childs with the same name.
        {
            switch (_childId)
            {
                case "GameScreen":    return new WndGame(Window.HASNOPARENT_ONCREATION | Window.FULLSCREEN, 10);
                case "LobbyScreen2":  return new GuiView.LobbyScreen(Window.FULLSCREEN, 10);
                case "StartScreen":   return new GuiView.StartScreen(Window.FULLSCREEN,  8);
                case "LeadScreen":    return new GuiView.LeadScreenWnd(Window.FULLSCREEN,9);
                case "TopBar":        return new GuiView.TopBarView(20);
                case "TopBarGame":        return new GuiView.WndTopBarGame(20);
                case "ButBackWnd":    return new GuiView.ButBackWnd(30);

                case "RankMenu":      return new GuiView.RankMenuWnd();

                case "UnlockedBallMenu":    return new GuiView.UnlockedBallMenu(13);
                case "UnlockedCueMenu":    return new GuiView.UnlockedCueMenu(13);
                case "UnlockedTableMenu":    return new GuiView.UnlockedTableMenu(13);
                case "RateMenu":            return new GuiView.RateMenuWnd(13);
                case "SocialSelect":        return new GuiView.SocialSelectWnd(13);
                case "MenuLeaveSale":        return new GuiView.LeaveSaleWnd(30);
                case "MenuNewModeUnlocked":        return new GuiView.ModeUnlockedWnd(12);
                case "MenuBarUnlocked":        return new GuiView.BarUnlockedWnd(12);
                case "bank":                  return new WndBank(Window.FULLSCREEN, 15);
                case "shop":                  return new WndShopsNavigator(Window.FULLSCREEN, 15);
                case "moneyBuy":                  return new GuiView.WndMoneyBuy(30);
                case "BuyBallMenu":                  return new GuiView.UnlockedBallMenu(20);
                case "BuyCueMenu":                  return new GuiView.UnlockedCueMenu(20);
                case "BuyTableMenu":                  return new GuiView.UnlockedTableMenu(20);

                case "WaitWnd":                  return new GuiView.WaitWnd(40);
                case "OnlineWaitWnd":                  return new GuiView.OnlineWaitWnd(18);
                case "InvitePanel":                  return new GuiView.InviteWnd(40);
                case "MenuWaitOpponent":            return new GuiView.WaitOpponentWnd(60);
                case "MenuLeavePvp2":             return new GuiView.LeaveGameWnd(140);
                case "MenuQuitApp":              return new GuiView.QuitGameWnd(150);

                #if UNITY_EDITOR || DEVELOPMENT_BUILD
                case "fps":              return new WndFPS(100);
                case "TestWnd":              return new Test.TestText(50);
                #endif
                case "MenuSignIn":
                    return new GuiView.SimpleWnd(15, GuiView.SaleLocalize.GetText("ButSignIn"), GuiView.SaleLocalize.GetText("ButCancel"), GuiView.SaleLocalize.GetText("SignInTitle"), string.Empty);
            }
            return null;
        }
    }
}
