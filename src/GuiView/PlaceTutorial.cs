/*
 * Runs a one-time placement tutorial, gated by a stored flag whose key joins a fixed prefix with a
 * config value. When a turn begins in drag mode on the viewer, the next cue-angle request shows
 * the place tip. The tip hides when the turn ends or a game mode starts, and the cycle repeats on
 * the next turn. Dragging the cue ball ends the tutorial: every listener is removed and the flag
 * is set to 1.
 */
using Framework;
using UnityEngine;
using Shared;
using Bill.Game;
using Bill.Ui;


namespace GuiView {
  public class PlaceTutorial{
    private string key;
    private IWndTransform currTip = null;
    
    public PlaceTutorial () {
      key = "Place_used" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
      int val = Store.@get().getInt (key);
      // Any nonzero stored value means the tutorial already finished, so no listeners are
      // registered.
      if (val != 0)
        return;
      
      FW.addCmdListener<CmdNTurnBegins> (onCmdNTurnBegins);
      FW.addCmdListener<CmdNTurnEnds> (onCueStateChanged1);
      FW.addCmdListener<CmdNBitokDraged> (onCmdNBitokDraged); // если тащиться пойнт, нтульсы прекращаются
      FW.addCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq); // на случай, если запустился мини-квест, а тульпы не завершились. (каждый мини-квест стартит мэйн-квест)
    }
    
    
    private void onCmdNTurnBegins(CmdNTurnBegins _cmd) {
      if (_cmd.getIsDragModeON() && _cmd.getIsTurnOnViewer ()) {
        FW.addCmdListener<CmdCueAngleSetReq> (onCueRotate1);
      }
    }
    
    private void onCueRotate1(CmdCueAngleSetReq _cmd){
      // The handler removes itself first, so the tip shows only on the first cue-angle request of
      // a turn.
      FW.removeCmdListener<CmdCueAngleSetReq> (onCueRotate1);
      showTip ();
    }
    
    private void onCmdGameModeStartReq(CmdGameModeStartReq _e){ pauseTut (); }
    private void onCueStateChanged1(CmdNTurnEnds _e){ pauseTut (); }
    
    private void pauseTut(){ // удаляю все
      // This also drops a pending cue-angle listener, so a turn that ends before any aiming does
      // not leave it active into the next turn.
      FW.removeCmdListener<CmdCueAngleSetReq> (onCueRotate1);
      if (currTip != null) {
        currTip.hasParent = false;
        currTip = null;
      }
    }
    
    private void showTip() {
      // 37, 250 are game coordinates that showPlaceTip2 projects to the screen.
      currTip = GameTipsShow.showPlaceTip2 (37, 250);
    }
    
    private void onCmdNBitokDraged (CmdNBitokDraged _cmd) { 
      if (currTip != null) {
        currTip.hasParent = false;
        currTip = null;
      }
      FW.removeCmdListener<CmdCueAngleSetReq> (onCueRotate1);
      FW.removeCmdListener<CmdNTurnBegins> (onCmdNTurnBegins);
      FW.removeCmdListener<CmdNTurnEnds> (onCueStateChanged1);
      FW.removeCmdListener<CmdNBitokDraged> (onCmdNBitokDraged); 
      FW.removeCmdListener<CmdGameModeStartReq> (onCmdGameModeStartReq); 
      Store.@get().setInt (key, 1);
    }
  }
}
