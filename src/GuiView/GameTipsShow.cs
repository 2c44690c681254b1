/*
 * Static helpers that show tutorial tips inside the game window. Each finds the named tip window,
 * attaches it by setting hasParent, and returns its transform, so the caller can hide it later by
 * clearing hasParent. The aim, place and pocket tips are also moved to a table point. That point
 * is converted from game coordinates to world coordinates on the y = 0 plane and projected to
 * viewport coordinates by the main camera.
 */
using UnityEngine;
using Framework;

namespace GuiView {
  public class GameTipsShow {
    
    public GameTipsShow() {}
    
    public static IWndTransform showAimTip(float _x, float _y, string _text) {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("AimTip", -1);
      tmode.hasParent = true;
      SimpleTip st = tmode.window as SimpleTip;
      // The aim tip's text and layout are set at each show, so each call can pass different text.
      SimpleTip.placeTutorial (tmode, 85 * st.rx, 28 * st.ry, st.ratio, _text, TipType.TIP_DOWN, TipType.TIP_LEFT, true);
      
      Vector3 tPoint2 = new Vector3 (BillCamera.gx2wx(_x), 0, BillCamera.gy2wz(_y));
      // Viewport x and y run from 0 to 1 across the camera view and are used directly as the tip's
      // localPosition.
      tPoint2 = Camera.main.WorldToViewportPoint (tPoint2);
      tmode.localPosition = new MyVector2 (tPoint2.x, tPoint2.y);
      return tmode;
    }
    
    public static IWndTransform showSlideTip() {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("SlideTip", -1);
      tmode.hasParent = true;
      return tmode;
    }
    
    public static IWndTransform showPreciseTip() {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("PreciseTip", -1);
      tmode.hasParent = true;
      return tmode;
    }
    
    public static IWndTransform showNextQuestTip() {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("NextQuestTip", -1);
      tmode.hasParent = true;
      return tmode;
    }
    
    public static IWndTransform showSpineTip() {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("SpineTip", -1);
      tmode.hasParent = true;
      return tmode;
    }
    
    public static IWndTransform showBallTip() {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("BallTip", -1);
      tmode.hasParent = true;
      return tmode;
    }
    
    public static IWndTransform showPlaceTip2(float _x, float _y) {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("PlaceTip", -1);
      tmode.hasParent = true;
      
      Vector3 tPoint2 = new Vector3 (BillCamera.gx2wx(_x), 0, BillCamera.gy2wz(_y));
      tPoint2 = Camera.main.WorldToViewportPoint (tPoint2);
      tmode.localPosition = new MyVector2 (tPoint2.x, tPoint2.y);
      return tmode;
    }
    
    public static IWndTransform showPocketTip() {
      IWndTransform tmode = Bill.Ui.WndGame.@get().FindWnd ("PocketTip", -1);
      tmode.hasParent = true;
      
      // The pocket tip always points at game coordinate 327, 140.
      Vector3 tPoint2 = new Vector3 (BillCamera.gx2wx(327), 0, BillCamera.gy2wz(140));
      tPoint2 = Camera.main.WorldToViewportPoint (tPoint2);
      tmode.localPosition = new MyVector2 (tPoint2.x, tPoint2.y);
      return tmode;
    }
  }
}
