/*
 * Turn timer display with a time label and a waiting label, sized by the game ratio. setTime
 * writes _t as a minutes string, shows the time red under 15 or while waiting and white otherwise,
 * and blinks it under 8 when not waiting. The waiting label is visible only while waiting. place
 * moves both labels right of centre for the _is1P1 layout.
 */
using UnityEngine;
using Framework;


namespace GuiView {
  public class TimerWnd : Window{
    private IGuiText tfTime;
    private IGuiText tfWait;
    /// <summary>
    /// Tracks the current colour, so the material colour is set only when the state changes.
    /// </summary>
    private bool timeStress = false;
    /// <summary>
    /// Holds the _t value at the last visibility switch; blinking measures how far _t has dropped
    /// since then.
    /// </summary>
    private float lastSwap = 0;
    private bool vis = false;

    private Color red = new Color (1.0f, 0.2f, 0.2f); // #FF3333
    private Color white = new Color (1.0f, 1.0f, 1.0f); // #FFFFFF

    public TimerWnd (uint _z) : base (0, _z) {
      float rat = WndSizes.getGameRatio ();

      float sh = Screen.height;
      tfTime = trnsfrm.FindGui ("tfTime").guiText;
      tfTime.fontSize = (int)(60 * rat);
      tfTime.trnsfrm.localPosition = MyVector2.set(0.5f, 1 - 10 * rat / sh);
      tfTime.text = "00:50";

      tfWait = trnsfrm.FindGui ("tfWait").guiText;
      tfWait.fontSize = (int)(30 * rat);
      tfWait.trnsfrm.localPosition = MyVector2.set(0.5f, 1 - 55 * rat / sh);
      tfWait.text = "waiting...";
      tfWait.material.color = red;

      tfWait.enabled = false;
    }

    public void place (bool _is1P1) {
      float sw = WndSizes.sw;
      float sh = WndSizes.sh;
      float rat = WndSizes.getGameRatio ();

      if (_is1P1) {
        tfTime.trnsfrm.localPosition = MyVector2.set(0.5f+240*rat/sw, 1-10*rat/sh);
        tfWait.trnsfrm.localPosition = MyVector2.set(0.5f+240*rat/sw, 1-55*rat/sh);
      } else {
        tfTime.trnsfrm.localPosition = MyVector2.set(0.5f, 1-10*rat/sh);
        tfWait.trnsfrm.localPosition = MyVector2.set(0.5f, 1-55*rat/sh);
      }
    }
    
    public void setTime (float _t, bool _isWaiting) {
      tfTime.text = Shared.TimeStr.getTimeStrMin ((int)_t);

      if (!timeStress && ( _t < 15  || _isWaiting)) {
        tfTime.material.color = red; // #FF3333
        timeStress = true;
      } else if (timeStress && _t >= 15  && !_isWaiting) {
        tfTime.material.color = white;// #FFFFFF
        timeStress = false;
      }
      
      if (_t < 8 && !_isWaiting) {
        if (vis) {
          // Visible phases last 0.8 of countdown and hidden ones 0.2. For example, with lastSwap
          // 8.0 the time hides once _t drops below 7.2, then shows again once _t is more than 0.2
          // below that switch.
          if (lastSwap - _t > 0.8f) {
            vis = false;
            lastSwap = _t;
          }
        } else {
          if (lastSwap - _t > 0.2f) {
            vis = true;
            lastSwap = _t;
          }
        }
      } else {
        vis = true;
        lastSwap = _t;
      }

      tfTime.enabled = vis;
      tfWait.enabled = _isWaiting;
    }
  } 
}
