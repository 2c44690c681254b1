/*
 * Menu descriptor that, when the lobby menu queue shows it, opens the bar-unlocked window for one
 * bar and waits for its button event. A press runs the optional OK callback and then the queue's
 * completion callback, and destroy detaches the listener.
 */
using Framework;
using UnityEngine;
using Shared;

namespace GuiView {
  public class BarUnlockedDesc : ILobbyMenuDesc{
    private int bar;
    private LobbyMenuCallback funcOk;
    private LobbyMenuCallback funcShowComplete;
    private IWndTransform tmode;
    
    public BarUnlockedDesc(int _bar, LobbyMenuCallback _funcOk){
      bar = _bar;
      funcOk = _funcOk;
    }   
    
    public override void showMenu3 (LobbyMenuCallback _callFunc) {
      funcShowComplete = _callFunc;
      tmode = Window.stage.FindWnd ("MenuBarUnlocked", -1);
      tmode.hasParent = true;
      BarUnlockedWnd bar = tmode.window as BarUnlockedWnd;
      bar.setBar (this.bar);
      (tmode as IEventDispatcher).addEventListener<EventButPressed> (onEventButPressed);
    }

    /// <summary>
    /// funcOk may be null, but funcShowComplete is assigned in showMenu3 before the listener is
    /// added.
    /// </summary>
    private void onEventButPressed(EventButPressed _e){
      if (funcOk != null)
        funcOk ();
      funcShowComplete ();
    }
    
    public override void destroy () {
      (tmode as IEventDispatcher).removeEventListener<EventButPressed> (onEventButPressed);
      funcOk = null;
      funcShowComplete = null;
    }
  }
}
