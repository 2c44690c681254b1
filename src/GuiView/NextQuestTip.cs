/*
 * Shows the next-quest tip when a game mode ends with COMPLETED status and hides it when the next
 * game mode start is requested. The tip transform is the only state. destroy removes both
 * listeners and hides a tip that is still shown.
 */
using Framework;
using UnityEngine;
using Shared;
using Bill.Game;
using Bill.Ui;


namespace GuiView {
  public class NextQuestTip{
    IWndTransform nextTip;
    
    public NextQuestTip() {
      FW.addCmdListener<CmdGameModeEndNot> (onCmdGameModeEndNot);
      FW.addCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq);
    }
    
    private void onCmdGameModeEndNot(CmdGameModeEndNot _cmd) {
      if (_cmd.getStatus() == CmdGameModeEndNot.STATUS.COMPLETED) {
        nextTip = GameTipsShow.showNextQuestTip ();
      }
    }

    private void onCmdGameModeStartReq(CmdGameModeStartReq _cmd) {
      // The null check makes a start request with no tip shown a no-op.
      if (nextTip != null) {
        nextTip.hasParent = false;
        nextTip = null;
      }
    }
    
    public void destroy() {
      FW.removeCmdListener<CmdGameModeEndNot> (onCmdGameModeEndNot);
      FW.removeCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq);
      if (nextTip != null) {
        nextTip.hasParent = false;
        nextTip = null;
      }
    }
  }
}
