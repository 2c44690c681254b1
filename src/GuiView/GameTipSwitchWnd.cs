/*
 * Defines the tutorial tip windows, each a SimpleTip built from one of the tutorial prefabs. Some
 * only scale the prefab's finger icon or backing. Others call SimpleTip.placeTutorial with an
 * anchor point, localized text and two tip directions. Anchors come from another window's
 * getPoint0, from the bottom bar height, or from fixed offsets scaled by rx, ry, or by ratio over
 * sw and sh. AimTipWnd gets its text and placement only when GameTipsShow shows it.
 */
using UnityEngine;
using Framework;

namespace GuiView {
  public class AimTipWnd : SimpleTip {
    /// <summary>
    /// Only the finger icon and the backing are sized here; showAimTip supplies the text and
    /// layout.
    /// </summary>
    public AimTipWnd(uint _z) : base (TutorialScript.@get().prefabAimTip, _z, true) {
      IGuiTransform bu;
      
      bu = trnsfrm.FindGui ("touch_finger");
      Shared.UsefulFunc.scaleRect (bu.guiTexture, ratio);
      bu.localPosition = MyVector2.set (96 * rx, -25 * ry);
      
      bu = trnsfrm.FindGui ("info_back");
      Slice9Tip.scaleItemBack (bu, ratio, "tut");
    }
  }
  
  public class GadgetTipWnd : SimpleTip {
    public GadgetTipWnd(uint _z) : base (TutorialScript.@get().prefabShopTip, _z, true) {
      IGuiTransform bu;
      
      bu = trnsfrm.FindGui ("info_back");
      Slice9Tip.scaleItemBack (bu, ratio, "tut");
    }
  }
  
  public class SpineTipWnd : SimpleTip {
    public SpineTipWnd(uint _z) : base (TutorialScript.@get().prefabShopTip, _z, true) {
      // The anchor is the spin ball's point moved by 20 scaled units in y; the x term adds
      // nothing.
      MyVector2 p = Bill.Ui.WndSpinBall.getPoint0 ();
      float tX = p.x - rx * 0;
      float tY = p.y - ry * 20; 
      SimpleTip.placeTutorial (trnsfrm, tX, tY, ratio, TutorialDesc.GetText ("Spin"), TipType.TIP_DOWN, TipType.TIP_LEFT, false);
    }
  }
  
  public class SlideTipWnd : SimpleTip {
    public SlideTipWnd(uint _z) : base (TutorialScript.@get().prefabShopTip, _z, true) {
      MyVector2 p2 = Bill.Ui.WndHitter.getPoint0(); //point to show (center of hit_body)
      trnsfrm.localPosition = MyVector2.set (0, 0);
      float tX = p2.x + 0 * rx;
      float tY = p2.y - 27 * ry; 
      SimpleTip.placeTutorial (trnsfrm, tX, tY, ratio, TutorialDesc.GetText ("Shot3"), TipType.TIP_DOWN, TipType.TIP_LEFT, false);
    }
  }
  
  public class PreciseTipWnd : SimpleTip {
    public PreciseTipWnd(uint _z) : base (TutorialScript.@get().prefabSpinTip, _z, true) {
      MyVector2 p2 = Bill.Game.WndWheel.getPoint0 ();
      // These offsets are base pixels times ratio over the screen size, which gives viewport
      // fractions, and they are subtracted from the wheel point.
      float tX = p2.x - 170 * ratio / sw;
      float tY = p2.y - 40 * ratio / sh;
      SimpleTip.placeTutorial (trnsfrm, tX, tY, ratio, TutorialDesc.GetText ("Shot2"), TipType.TIP_RIGHT, TipType.TIP_DOWN, false); 
    }
  }
  
  public class NextQuestTipWnd : SimpleTip {
    public NextQuestTipWnd(uint _z) : base (TutorialScript.@get().prefabShopTip, _z, true) {
      float nextH = WndSizes.getDownBarHeight();
      // x is 66% of the width plus 250 scaled pixels. y is the bottom bar height plus 20 scaled
      // pixels, divided by sh.
      float tX = 0.66f + 250*ratio/sw;
      float tY = (nextH + 20*ratio)/sh; 
      SimpleTip.placeTutorial (trnsfrm, tX, tY, ratio, TutorialDesc.GetText ("NextBut"), TipType.TIP_DOWN, TipType.TIP_RIGHT, false);
    }
  }
  
  public class BallTipWnd : SimpleTip {
    /// <summary>
    /// Uses the bank tip prefab and only scales its backing; PocketTipWnd uses the same prefab.
    /// </summary>
    public BallTipWnd(uint _z) : base (TutorialScript.@get().prefabBankTip, _z, true) {
      IGuiTransform bu;
      
      bu = trnsfrm.FindGui ("info_back");
      Slice9Tip.scaleItemBack (bu, ratio, "tut");
    }
  }
  
  public class PlaceTipWnd : SimpleTip {
    public PlaceTipWnd(uint _z) : base (TutorialScript.@get().prefabShopTip, _z, true) {
      // This is a fixed anchor inside the window. showPlaceTip2 later moves the whole window to a
      // projected table point.
      float tX = 178*rx;
      float tY = 65*ry; 
      SimpleTip.placeTutorial (trnsfrm, tX, tY, ratio, TutorialDesc.GetText ("Place"), TipType.TIP_DOWN, TipType.TIP_LEFT, false);
    }
  }
  
  public class PocketTipWnd : SimpleTip {
    public PocketTipWnd(uint _z) : base (TutorialScript.@get().prefabBankTip, _z, true) {
      // This is the only placed tip here that uses TIP_TOP; showPocketTip later moves the window
      // to a projected table point.
      float tX = 78*rx;
      float tY = 5*ry; 
      SimpleTip.placeTutorial (trnsfrm, tX, tY, ratio, TutorialDesc.GetText ("Pocket"), TipType.TIP_TOP, TipType.TIP_LEFT, false);
    }
  }
}
