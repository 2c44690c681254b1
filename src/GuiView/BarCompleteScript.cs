/*
 * Listens for rank commands and turns the player's rank into the highest unlocked location index.
 * The first rank received only sets the lobby's highest location, capped at one below the highest
 * ready location. Each later change queues an unlock menu on the shared LobbyMenusShow, and
 * pressing that menu's button pushes the stored index to the lobby screen.
 */
using Framework;
using UnityEngine;
using Shared;
using Bill.Game;



namespace GuiView {
  public class BarCompleteScript{
    private LobbyMenusShow menusShow;
    /// <summary>
    /// A value of -1 means no rank has been seen yet, so the first CmdRank sets the location
    /// silently instead of showing an unlock menu.
    /// </summary>
    private int highestLocation = -1;

    public BarCompleteScript(LobbyMenusShow _menusShow){
      menusShow = _menusShow;
      FW.addCmdListener<CmdRank> (onCmdRank);
    }

    // прослушка очков, для открытия нового бара. 
    private void onCmdRank(CmdRank _cmd){
      int rank = _cmd.getLevel ();
      int locationHighest = getLockByRank (rank) - 1;

      if (highestLocation != locationHighest) {
        if (highestLocation == -1) {
          if(locationHighest >= LobbyScreen.@get().getHighestReadyLocation() - 1){
            locationHighest = LobbyScreen.@get().getHighestReadyLocation() - 1;
          }
          LobbyScreen.@get ().setHighestLocation (locationHighest);
        } else {
          BarUnlockedDesc desc = new BarUnlockedDesc (locationHighest - 1, onPressed);
          menusShow.addMenu2 (desc);
        }
        highestLocation = locationHighest;
      }
    }
    
    private void onPressed(){
      LobbyScreen.@get ().setHighestLocation (highestLocation);
    }

    /// <summary>
    /// Returns the last location whose unlock rank is at most _rank. For example, rank 5 gives 2,
    /// because location 3 needs 8 &gt; 5. The loop bound caps the result at the highest ready
    /// location plus two.
    /// </summary>
    private int getLockByRank(int _rank) {
      int ii = 0;
      for(; ii <= LobbyScreen.@get().getHighestReadyLocation() + 2; ii++) {
        if (getUnlockedRank (ii) > _rank)
          return ii - 1;
      }
      return ii - 1;
    }

    /// <summary>
    /// From location 6 upward, every location needs rank 20.
    /// </summary>
    public static int getUnlockedRank(int _loc){
      if(_loc == 0) return 0;
      else if(_loc == 1) return 1;
      else if(_loc == 2) return 4;
      else if(_loc == 3) return 8;
      else if(_loc == 4) return 12;
      else if(_loc == 5) return 16;
      else return 20;
    }
  }
}
