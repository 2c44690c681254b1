/*
 * Drives the end-of-round screens. On CmdGameModeEndNot it attaches the draw, loose, 1P1 loose or
 * win menu and the matching down bar. For PvP, friends and 1P1 modes it also attaches the viewer
 * and opponent containers. Ready and left signals may arrive before the round ends, so they are
 * kept in isOppReady and isOppLeft and replayed once the containers are attached.
 * CmdGameModeStartReq clears those flags and detaches every end window. Profile and photo loads
 * for a loaded qid return through the two onDataLoaded overloads, which route them by alias.
 */
using UnityEngine;

using Shared;
using Framework;
using Framework.MMC;
using Framework.Tweener;
using Game;
using Test;
using com.renvoto.baselib.datacenter;
using com.renvoto.social;
using Bill.Ui;

namespace GuiView 
{
public class EndScript :
    IDataLoaded<ISocialPhoto>,
    IDataLoaded<ISocialProfile>
{
    private Bill.Game.GameMode lastMode;
    private IWndTransform tWinDownBar;
    private IWndTransform tLooseDownBar;
    private IWndTransform tPvpDownBar;
    private IWndTransform tLooseMenu;
    private IWndTransform tLoose1P1Menu;
    private IWndTransform tWinMenu;

    private BonusCashCalc bonus;

    private IWndTransform tVwrCont;
    private IWndTransform tOppCont;

    private bool isOppReady = false;
    private bool isOppLeft = false;
    private bool isVwrHasName = false;

    private WinUserContainer vwrWnd;
    private WinUserContainer oppWnd;

    public EndScript(BonusCashCalc _bonus)
	{
        bonus = _bonus;
        // positioning() must run first: it sets tVwrCont, tOppCont, vwrWnd and oppWnd, which the
        // handlers and the flag call at the end of this constructor use.
        positioning();
        FW.addCmdListener<CmdQidLoaded>(onCmdQidLoaded);

        tLooseMenu = WndGame.get().FindWnd("LooseMenu", -1);
        tWinMenu = WndGame.get().FindWnd("WinMenu", -1);
        tLoose1P1Menu = WndGame.get().FindWnd("LooseMenu1P1", -1);
        new BuyScript1P1Extra();

        tWinDownBar = WndGame.get().FindWnd("WinDownBar", -1);
        tLooseDownBar = WndGame.get().FindWnd("LooseDownBar", -1);
        tPvpDownBar = WndGame.get().FindWnd("PvpDownBar", -1);

        tWinDownBar.addEventListener<EventDownMenu>(onWinButRestart);
        tLooseDownBar.addEventListener<EventDownMenu>(onLooseButRestart);
        tPvpDownBar.addEventListener<EventDownMenu>(onPvpButRestart);

        FW.addCmdListener<Bill.Game.CmdGameModeEndNot>(onCmdGameModeEndNot);
        FW.addCmdListener<Bill.Game.CmdGameModeStartReq>(onGameModeStartReq);

        FW.addCmdListener<CmdOppReady>(onOppReady);
        FW.addCmdListener<CmdVwrReady>(onVwrReady);
        FW.addCmdListener<CmdRoomConnected>(onRoomConnected);
        FW.addCmdListener<CmdRoomDisconnected>((CmdRoomDisconnected _cmd) =>
        {
            onOppLeft();
        });
        FW.addCmdListener<CmdQGameStateSet>(onVwrLeft);

        vwrWnd.setFlagTex(FlagsPlus.get().getViewerFlag());
        FW.addCmdListener<CmdFlagChanged>(onCmdFlagChanged);
	}

    private void  onCmdGameModeEndNot(Bill.Game.CmdGameModeEndNot _cmd)
    {
        lastMode = _cmd.getMode();
        // Three modes count as PvP here: ID_PVP, ID_FRIENDS and ID_1P1. is1P1 narrows that to the
        // last one.
        bool isPvp = _cmd.getMode().getID() == Bill.Game.GameMode.ID_PVP || _cmd.getMode().getID() == Bill.Game.GameMode.ID_FRIENDS || _cmd.getMode().getID() == Bill.Game.GameMode.ID_1P1;
        bool is1P1 = _cmd.getMode().getID() == Bill.Game.GameMode.ID_1P1;
        tPvpDownBar.hasParent = isPvp;
        tOppCont.hasParent = isPvp;
        tVwrCont.hasParent = isPvp;
        if (isPvp)
        {
            // Replays a ready or left state that was stored before the end command, now that the
            // containers are attached.
            if (isOppReady)
            {
                onOppReady(CmdOppReady.init(true));
            }
            if (isOppLeft)
            {
                onOppLeft();
            }
        } 
        
        if (_cmd.getStatus() == Bill.Game.CmdGameModeEndNot.STATUS.DRAW)
        {
            tLooseMenu.hasParent = true;
            ((MenuGameLoose)(tLooseMenu.window)).setText(_cmd.getStatusText(), false);
        }
        else
        if (_cmd.getStatus() == Bill.Game.CmdGameModeEndNot.STATUS.FAILED)
        {
            // Outside PvP the loose down bar offers a restart. In PvP modes the pvp down bar
            // attached above is used instead.
            tLooseDownBar.hasParent = !isPvp;
            if (is1P1)
            {
                tLoose1P1Menu.hasParent = true;
                ((MenuGameLoose1P1)(tLoose1P1Menu.window)).oppLeft(isOppLeft);
                ((MenuGameLoose1P1)(tLoose1P1Menu.window)).setText(_cmd.getStatusText());
                // After a 1P1 loss the pvp start button stays hidden.
                PvpDownBar tmpDownBar = tPvpDownBar.window as PvpDownBar;
                if (tmpDownBar != null)
                {
                    tmpDownBar.showStartBut(false);
                }
            }
            else
            {
                tLooseMenu.hasParent = true;
                ((MenuGameLoose)(tLooseMenu.window)).setText(_cmd.getStatusText(), true);
            }
            // In PvP and friends modes a loss marks the opponent container as winner; in 1P1 it
            // does not.
            if (isPvp && !is1P1)
            {
                oppWnd.showWin();
            }
            SoundService.get().playSound("GameLoose");
        }
        else 
        if (_cmd.getStatus() == Bill.Game.CmdGameModeEndNot.STATUS.COMPLETED)
        {
            int winCount;
            Bill.Game.GameCurrency gameCurrency;
            
            // winCount comes from the mode's award. The target ball count is multiplied by 10
            // before it is passed to the win menu.
            _cmd.getMode().getAwardCurrency(out winCount, out gameCurrency);

            tWinDownBar.hasParent = !isPvp;
            tWinMenu.hasParent = true;
            ((MenuGameWin)(tWinMenu.window)).setContent(bonus.getBonusType(), bonus.getBonusCount(), winCount, bonus.getTargetBalls() * 10, bonus.getBonusCash());

            if (isPvp)
            {
                if (is1P1)
                {
                    oppWnd.showWin();
                }
                vwrWnd.showWin();
            }
            // Only this status text opens the new-mode-unlocked window and hides the pvp start
            // button.
            if (_cmd.getStatusText() == "1P1_COMPLETE")
            {
                IWndTransform wndMenuNewModeUnlocked = Window.stage.FindWnd("MenuNewModeUnlocked", -1);
                wndMenuNewModeUnlocked.hasParent = true;
                ModeUnlockedWnd modeUnlockedWnd = ((ModeUnlockedWnd)(wndMenuNewModeUnlocked.window));
                modeUnlockedWnd.setMode2(9, 1);
                PvpDownBar tmpDownBar = tPvpDownBar.window as PvpDownBar;
                if (tmpDownBar != null)
                {
                    tmpDownBar.showStartBut(false);
                }
            }
            SoundService.get().playSound("GameWin");
        }
    }

    private void  onOppReady(CmdOppReady _cmd)
    {
        if (!_cmd.isReady)
        {
            return;
        }
        // Stored so the ready tip can be replayed if this arrives before the round ends.
        isOppReady = true;
        oppWnd.showReady();
    }

    private void  onVwrReady(CmdVwrReady _cmd)
    {
        if (!_cmd.isReady)
        {
            return;
        }
        vwrWnd.showReady();
    }

    private void  onRoomConnected(CmdRoomConnected _cmd)
    {
        // The viewer name is taken from auth only once. The flag is set even when auth or its
        // viewer is null, and a viewer profile load also sets it, so a later connect never
        // overwrites that name.
        if (!isVwrHasName)
        {
            if (Gameplus.getAuth() != null && Gameplus.getAuth().getViewer() != null)
            {
                vwrWnd.setName4(Gameplus.getAuth().getViewer().getDisplayName());
            }
            isVwrHasName = true;
        }
        PvpDownBar tmpDownBar = tPvpDownBar.window as PvpDownBar;
        if (tmpDownBar != null)
        {
            tmpDownBar.showStartBut(true);
        }
    }

    private void  onOppLeft()
    {
        FW.dispatchCmd(CmdTestText.init("EndScript::onOppLeft"));
        // Stored for replay at round end. The 1P1 menu is told only when its window exists.
        isOppLeft = true;
        oppWnd.showLeft();
        vwrWnd.clearTips();

        PvpDownBar tmpDownBar = tPvpDownBar.window as PvpDownBar;
        if (tmpDownBar != null)
        {
            tmpDownBar.showStartBut(false);
        }
        if (tLoose1P1Menu.window != null)
        {
            ((MenuGameLoose1P1)(tLoose1P1Menu.window)).oppLeft(true);
        }
    }

    private void  clearTips2()
    {
        oppWnd.clearTips();
        vwrWnd.clearTips();
    }

    private void  onGameModeStartReq(Bill.Game.CmdGameModeStartReq _cmd)
    {
    	// Resets the replay flags and detaches every end window, so none of them carry over into
    	// the next round.
    	clearTips2();
    	isOppReady = false;
        isOppLeft = false;

        tWinDownBar.hasParent = false;
        tWinMenu.hasParent = false;
        tLooseMenu.hasParent = false;
        tLoose1P1Menu.hasParent = false;

        tLooseDownBar.hasParent = false;

        PvpDownBar tmpDownBar = tPvpDownBar.window as PvpDownBar;
        if (tmpDownBar != null)
        {
            // The start button is re-enabled before the pvp bar is detached, so it shows the next
            // time the bar is attached.
            tmpDownBar.showStartBut(true);
        }
        tPvpDownBar.hasParent = false;

        tVwrCont.hasParent = false;
        tOppCont.hasParent = false;
    }

    private void  onWinButRestart(EventDownMenu _e)
    {
	    // Restart after a win always requests the first mode of the location at index 0, not
	    // lastMode.
	    FW.dispatchCmd(Bill.Game.CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(0).getMode(0), true));
    }

    private void  onLooseButRestart(EventDownMenu _e)
    {
	    FW.dispatchCmd(Bill.Game.CmdGameModeStartReq.init(lastMode, true));
    }

    private void  onPvpButRestart(EventDownMenu _e)
    {
	    // If checkEnterBid rejects lastMode, the game returns to the lobby; otherwise the viewer
	    // is marked ready.
	    if (!EnterScript.get().checkEnterBid(lastMode))
	    {
        FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
	        return;
	    }
        FW.dispatchCmd(CmdVwrReady.init(true));
    }

    private void  onUpdate(float _val, object _p = null)
    {

    }

    private void  onComplete(object _p = null)
    {
        FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
    }
	
    private void  onVwrLeft(CmdQGameStateSet _cmd)
    {
        // Moving to the lobby clears the opponent's photo and name, so they do not show for the
        // next opponent.
        if (_cmd.getState() == GameState.LOBBY_SCR)
        {
            oppWnd.setPhoto(null);
            oppWnd.setName4(string.Empty);
        }
    }

    private void  positioning()
    {
        tVwrCont = WndGame.get().FindWnd("WinUserContainer", 0);
        tOppCont = WndGame.get().FindWnd("WinUserContainer", 1);

        // Each container is attached and then detached before its window is read, which leaves
        // both off stage until a PvP round ends.
        tVwrCont.hasParent = true;
        tVwrCont.hasParent = false;
        tOppCont.hasParent = true;
        tOppCont.hasParent = false;

        vwrWnd = tVwrCont.window as WinUserContainer;
        oppWnd = tOppCont.window as WinUserContainer;
        float w = Screen.width;
        // Each container is centred in the margin beside the win menu. For example, with w at 1024
        // and a menu width of 600, the left margin is 0 to 212, giving x = 106 / 1024 ≈ 0.10. The
        // right margin is 812 to 1024, giving 918 / 1024 ≈ 0.90.
        float x = (w / 2 - WndSizes.getWinMenuWidth() / 2) / 2 / w;
        tVwrCont.localPosition  = MyVector2.set(x, 0.57f);
        x = (3 * w / 2 + WndSizes.getWinMenuWidth() / 2) / 2 / w;
        tOppCont.localPosition  = MyVector2.set(x, 0.57f);
    }

    private void  onCmdQidLoaded(CmdQidLoaded _cmd)
    {
        // Both requests pass this object as the callback, together with the command's alias, which
        // onDataLoaded uses to pick the container.
        ISocialServiceInstance.get().loadProfile(_cmd.getQid(), _cmd.getAlias(), this);
        ISocialServiceInstance.get().loadPhoto(_cmd.getQid(), _cmd.getAlias(), this);
    }

    public void  onDataLoaded(string dataId, string dataAlias, ISocialProfile data) 
    {
        // Only the aliases opponent and viewer are handled; any other alias is ignored. A viewer
        // profile also sets isVwrHasName, so onRoomConnected keeps this name.
        if (dataAlias == "opponent")
        {
            oppWnd.setName4(data.getFullname());
        }
        else if(dataAlias == "viewer")
        {
            vwrWnd.setName4(data.getFullname());
            isVwrHasName = true;
        }
    }

    public void  onDataLoaded(string dataId, string dataAlias, ISocialPhoto data) 
    {
        if (dataAlias == "opponent")
        {
            oppWnd.setPhoto(data.getTexture());
        }
        else if(dataAlias == "viewer")
        {
            vwrWnd.setPhoto(data.getTexture());
        }
    }

    private void  onCmdFlagChanged(CmdFlagChanged _cmd)
    {
        // The command says whose flag changed, and its id goes to the viewer or the opponent
        // container.
        if (_cmd.getFlagIsVwr())
        {
            vwrWnd.setFlagTex(_cmd.getFlagId());
        }
        else
        {
            oppWnd.setFlagTex(_cmd.getFlagId());
        }
    }

};

} // namespace GuiView
