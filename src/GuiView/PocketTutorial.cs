/*
 * Runs a one-time pocket-selection tutorial, using the same stored-flag scheme as the placement
 * tutorial. The pocket tip shows at each viewer turn that asks for a pocket and hides when the
 * turn ends or a game mode starts. The tutorial finishes only when a real pocket is chosen while
 * the tip is visible. At that point all listeners are removed and the flag is set to 1.
 */
using Framework;
using UnityEngine;
using Shared;
using Bill.Game;
using Bill.Ui;

namespace GuiView {
  /// <summary>
  /// Pocket id that means no pocket is selected.
  /// </summary>
  public static class Pocket { public const int NOTHING_POCKET = -1; }

  public class PocketTutorial{
    private string key;
    private IWndTransform currTip = null;
    
    public PocketTutorial () {
      key = "Pocket_used" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
      int val = Store.@get().getInt (key);
      if (val != 0)
        return;

      FW.addCmdListener<CmdNTurnBegins> (onCmdNTurnBegins);
      FW.addCmdListener<CmdNTurnEnds> (onCueStateChanged1);
      FW.addCmdListener<CmdNPocketSelected> (onCmdNPocketSelected); // если пользователь выбрал лузу, показ тульпа завершается
      FW.addCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq); // на случай, если запустился мини-квест, а тульпы не завершились. (каждый мини-квест стартит мэйн-квест)
    }
    
    private void onCmdNTurnBegins(CmdNTurnBegins _cmd) {
      if (_cmd.getIsTurnOnViewer () && _cmd.getIsSelectLooza ()) {
        showTip();
      }
    }
    
    private void onCmdGameModeStartReq(CmdGameModeStartReq _e){ pauseTut (); } 
    private void onCueStateChanged1(CmdNTurnEnds _e){ pauseTut (); } 
    
    private void pauseTut() { // удаляю все
      if (currTip != null) {
        currTip.hasParent = false;
        currTip = null;
      }
    }
    
    private void showTip() {
      currTip = GameTipsShow.showPocketTip ();
    }
    
    private void onCmdNPocketSelected (CmdNPocketSelected _cmd) { 
      // A selection of -1, or one made while no tip is shown, is ignored, so the tutorial keeps
      // running.
      if (_cmd.getPocketSelected() != Pocket.NOTHING_POCKET && currTip != null) {
        currTip.hasParent = false;
        currTip = null;
        FW.removeCmdListener<CmdNTurnBegins> (onCmdNTurnBegins);
        FW.removeCmdListener<CmdNTurnEnds> (onCueStateChanged1);
        FW.removeCmdListener<CmdNPocketSelected> (onCmdNPocketSelected);
        FW.removeCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq);
        Store.@get().setInt (key, 1);
      }
    }
  }
}
