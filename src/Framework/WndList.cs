/*
 * Fixed list window that places one child per item at multiples of delta and scrolls by moving the
 * whole container.
 */
using UnityEngine;

namespace Framework {
  public class WndList : WndListBase {
    public WndList() : base(0) {
    }
    public WndList(int _flags, uint _z = 0) : base(_flags, _z) {
    }
    public WndList(Object _prefab, int _flags = 0, uint _z = 0) : base(_prefab, _flags, _z) {
    }
    public void init(int _nItemsCount, MyVector2 _delta, string _itemName=LIST_ITEM) {
      nItemsCount = _nItemsCount;
      delta = _delta;
      pos0 = trnsfrm.localPosition;
      IWndTransform wr=null;
      for (int n = 0; n < nItemsCount; n++) {
        wr = trnsfrm.FindWnd(_itemName, n);
        wr.hasParent = true;
        wr.localPosition = delta * n;
        if (wr.window is IRedrawableListItem) (wr.window as IRedrawableListItem).onRedraw();        
      }
      setPos(0);
    }
    public override void setPos(float _fPos) {
      // Moves the container against delta so that item fPos sits at the start position; with delta
      // (0,-100), fPos 2.5 adds (0,250) to pos0.
      trnsfrm.localPosition=pos0-delta*(fPos=_fPos);
    }
  }
}
