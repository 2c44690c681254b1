using UnityEngine;
using Framework;
using Shared;
using Bill.Game;
using Bill.Ui;


namespace GuiView {
  public class SpinTutorial{
    
    public SpinTutorial () {
      // The spin control stays hidden until the spin gadget activates or the rank shows the first
      // shots are done.
      WndSpinBall.get2().hasParent = false;
      FW.addCmdListener<CmdRank> (onCmdRank); // отслежу когда первый шот выполнен, чтобы показать тутуор
      FW.addCmdListener<CmdNGadgetActivateRequest> (onCmdNGadgetActivateRequest); // включение скина/прокачки
    }
    
    private void onCmdNGadgetActivateRequest (CmdNGadgetActivateRequest _cmd) {
      if (_cmd.getGadgetID () == GADGET_ID.SPIN) {
        WndSpinBall.get2 ().hasParent = true; // boll стал доступен пользователю
        FW.removeCmdListener<CmdNGadgetActivateRequest> (onCmdNGadgetActivateRequest);
        startSpinTutorial (true);
      }
    }
    
    private void onCmdRank (CmdRank _cmd) { // если уже выполнил первый карамбольчик
      // Level above 1, or level 1 with sub-level 3 or more.
      if (_cmd.getLevel () > 1 || _cmd.getLevel () == 1 && _cmd.getLevelSec () >= 3) {
        WndSpinBall.get2 ().hasParent = true; // boll стал доступен пользователю
        FW.removeCmdListener<CmdRank> (onCmdRank);
        startSpinTutorial (false);
      }
    }
    
    private void startSpinTutorial (bool _immStart) {
      key = "Spin_used" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
      int val = Store.@get().getInt (key);
      if (val != 0)
        return;
      
      FW.addCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq); // чтобы удалять спинТульпы, если начал мини-квест
      FW.addCmdListener<CmdGameModeEndNot> (onCmdGameModeEndNot);
      // On gadget activation the tutorial starts now instead of waiting for the next mode start.
      if (_immStart){ onCmdGameModeStartReq (null); }
    }
    
    private void onCmdGameModeStartReq (CmdGameModeStartReq _cmd) {
      // The previous show is destroyed before a new one, so only one exists at a time.
      if (tutShow != null) {
        tutShow.destroy ();
      }
      tutShow = new SpinTutorialShow (endTut);
      tutShow.showMenu ();
    }
    
    private void onCmdGameModeEndNot(CmdGameModeEndNot _cmd) {
      if (tutShow != null) {
        tutShow.destroy ();
      }
      tutShow = null;
    }
    
    /// <summary>
    /// Called by SpinTutorialShow when finished; marks it done so it never starts again.
    /// </summary>
    private void endTut () {
      if (tutShow != null) {
        tutShow.destroy ();
      }
      tutShow = null;
      Store.@get().setInt (key, 1);
      FW.removeCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq); // остальное удаление слушателей не нужно.
      FW.removeCmdListener<CmdGameModeEndNot> (onCmdGameModeEndNot); // удалять нужно, если показ цикла остановится, когда цикл мини квеста не окончен
    }
    
    string key;
    SpinTutorialShow tutShow;
    
    public delegate void CallbackComplete ();
  }
}
