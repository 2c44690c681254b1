/*
 * Shared state and queries for list windows: the start position, the per-item step delta, the item
 * count, and the scroll position in items that subclasses set through setPos.
 */
using System;
using UnityEngine;

namespace Framework {
  public abstract class WndListBase : Window, IWndList, IWindow {
    protected const string LIST_ITEM = "item";
    protected float fPos;
    protected MyVector2 pos0;
    protected MyVector2 delta;
    protected int nItemsCount;
    public abstract void setPos(float _fPos);
    public void forEachItem(Action<IWndTransform> _callback) {
      foreach (IWndTransform _item in trnsfrm.getChilds()) _callback(_item);
    }
    public WndListBase(int _flags = 0, uint _z = 0) : base(_flags, _z) {
    }
    public WndListBase(UnityEngine.Object _prefab, int _flags = 0, uint _z = 0) : base(_prefab, _flags, _z) {
    }
    public float getPos() {
      return fPos;
    }
    public int getItemsCount() {
      return nItemsCount;
    }
    public bool getIsVertical () {
      // Orientation follows whichever component of delta is larger in magnitude, and a tie counts
      // as horizontal.
      return (Mathf.Abs(delta.y)>Mathf.Abs(delta.x));
    }
    public float getItemsGap() {
      // The larger component of delta is the distance of one item along the scroll axis, which
      // ListToucher uses to convert drag distance into items.
      return Mathf.Max(Mathf.Abs(delta.x), Mathf.Max(Mathf.Abs(delta.y)));  
    }
    public IWindow getItemByTag(object _tag) {
      foreach (IWndTransform _nm in trnsfrm.getChilds()) {
        // Returns the first child whose window tag equals _tag, or null when none matches.
        if (_tag.Equals(_nm.window.tag)) return _nm.window;
      }
      return null;
    }
    public void forEachItem<T>(Action<T> _callback) where T : IWindow {
      // Each child's window is cast to T, so a child of another type throws.
      forEachItem((IWndTransform _item) => _callback((T)_item.window));
    }
  }
}
