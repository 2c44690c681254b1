/*
 * Turns touches on a list window into scrolling. Dragging moves the list in item units, and a
 * press that barely moves selects the touched item. On release, a decelerating tween runs over a
 * distance derived from the release velocity. fPos holds the position in items and is pushed to
 * the list through setPos, directly while dragging or each frame through setPosTween once the
 * tween runs.
 */
using Framework.Tweener;
using UnityEngine;
using System;

namespace Framework {
  public class ListToucher {
    const float MAX_STATIC_DELTA=0.1f;
    IWndList lst;
    IWindow tchItem;
    float fPos, fTouchStat;
    float vel;
    float TIME_TWEENER1 = 0.5f;
    float TIME_TWEENER2 = 1.2f;
    float VEL_MAX = 1.5f;
    GuiView.ScreenListCheck scrollCheck=new GuiView.ScreenListCheck();
    //constructor
    public ListToucher(IWndList _lst, ITouchDispatcher _tdisp, float _time1 = 0.5f, float _time2 = 1.2f, float _velMax = 1.5f) {
      TIME_TWEENER1 = _time1; TIME_TWEENER2 = _time2; VEL_MAX = _velMax;
      lst = _lst;
      _tdisp.addTouchListener<CmdTouchWnd>(this.onTouch, 0);
    }
    void onTouch(CmdTouchWnd _cmd) {
      CmdNTouch t=_cmd.getTouch();
      // Both values are fractions of the screen along the list's axis, and horizontal lists negate
      // x so that dragging left moves forward.
      float fAngPos=vecscr2scalarvwp(t.getTouchScreen());
      float deltaTouchLen=vecscr2scalarvwp(t.getDeltaTouchScreen());
      if (t.getTouchState() != TOUCH_STATE.TOUCH_ENDS) scrollCheck.setTouch(_cmd,!lst.getIsVertical());
      switch (t.getTouchState()) {
      case TOUCH_STATE.TOUCH_BEGINS:
        // A new touch stops any fling still running; the tween is keyed by this callback.
        Tweener.Tweener.removeTween(this.setPosTween);
        fPos = lst.getPos();
        fTouchStat=-1f;
        vel=0f;
        if (_cmd.zone.window!=null && _cmd.zone.window.parent is IWndList) tchItem=_cmd.zone.window;
        else tchItem=null;
        if (tchItem is ITouchableListItem)
          (tchItem as ITouchableListItem).onTouchEvent(ListItemState.PRESSED, _cmd.zoneID);
        break;
      case TOUCH_STATE.TOUCH_STATIONARY:
        fTouchStat = fAngPos;
        break;
      case TOUCH_STATE.TOUCH_MOVED:
        vel = deltaTouchLen / t.getDeltaTime();
        fPos += deltaTouchLen / lst.getItemsGap();
        if (Mathf.Abs(Transition.easeOutSineLength(vel, TIME_TWEENER1)) < MAX_STATIC_DELTA) fTouchStat = fAngPos;
        // The item stays pressed while the accumulated drag is under 0.1 items, and past that it
        // is released and the list follows the finger.
        if (tchItem!=null && Mathf.Abs(fPos - lst.getPos())<MAX_STATIC_DELTA) break;
        if (tchItem is ITouchableListItem)
          (tchItem as ITouchableListItem).onTouchEvent(ListItemState.DEPRESSED, _cmd.zoneID);
        tchItem = null;
        lst.setPos(fPos);
        break;
      case TOUCH_STATE.TOUCH_ENDS:
        // A touch that never left its item selects it and skips the fling.
        if (tchItem is ITouchableListItem) {
          (tchItem as ITouchableListItem).onTouchEvent(ListItemState.SELECTED, _cmd.zoneID);
          return;
        }
        int touchCheckDir = scrollCheck.checkScreenList();
        scrollCheck.endTouch();
        FW.dispatchCmd(Test.CmdTestText.init("VEL " + vel.ToString(), 1));
        float angleVelCf = VEL_MAX / (Mathf.PI / 2);
        // Soft clamp: v' = atan(v/k)*k with k = VEL_MAX/(π/2) keeps |v'| below VEL_MAX, so with
        // VEL_MAX 1.5 a velocity of 3 becomes about 1.21.
        vel = Mathf.Atan(vel / angleVelCf) * angleVelCf;
        FW.dispatchCmd(Test.CmdTestText.init("VEL_MOD" + vel.ToString(), 2));
        float tTime = TIME_TWEENER1;
        // Fling time grows linearly with speed from TIME_TWEENER1 to TIME_TWEENER2, so a speed of
        // 1.21 gives about 0.5 + 0.7*0.80 ≈ 1.06.
        tTime = TIME_TWEENER1 + (TIME_TWEENER2 - TIME_TWEENER1) * Mathf.Abs(vel) / VEL_MAX;
        float posDelta = Transition.easeOutSineLength(vel, tTime)/lst.getItemsGap();
        fPos += posDelta;
        // A fling covering more than one item drops the direction hint.
        if (Math.Abs(posDelta) > 1) touchCheckDir = 0;
        modifyTouchEnd(touchCheckDir);
        Tweener.Tweener.addTween(new TweenParams(
          lst.getPos(), fPos, tTime,
          Transition.Type.EASE_OUT_SINE, setPosTween
        ));
        break;
      default:
        break;
      }
    }
    void modifyTouchEnd(int _dir) {
      // A list implementing IListPosModifier may replace the target using the direction hint.
      if (lst is IListPosModifier) fPos=(lst as IListPosModifier).modifyTouchEnd(fPos, _dir);
    }
    void setPosTween(float _fPos, object _paramz) {
      fPos = _fPos;
      lst.setPos(fPos);
    }
    private float vecscr2scalarvwp(Vector3 _v) {
      return lst.getIsVertical() ? (_v.y / Screen.height) : (-_v.x / Screen.width);
    }
  }
}
