/*
 * Virtualized list that keeps only min(unique items, total items) child windows and recycles them
 * as it scrolls. nLowIndex is the lowest item index the children currently cover. setPos moves the
 * container, then moves children one at a time from the far end to new indices. Children outside
 * 0..nItemsCount-1 are hidden and the rest are redrawn.
 */
using System;
using UnityEngine;

namespace Framework {
  public partial class WndListREUSE : WndListBase {
    int nLowIndex = 0;
    int maxPosEl0IsVisible;
    int childsCount;
    public WndListREUSE() : base(0) {
    }
    public WndListREUSE(int _flags, uint _z = 0) : base(_flags, _z) {
    }
    public WndListREUSE(UnityEngine.Object _prefab, int _flags = 0, uint _z = 0) : base(_prefab, _flags, _z) {
    }
    public void init(MyVector2 _delta, int _nItemsCount, int _uniqueItemsCount, string _itemName=LIST_ITEM, int _maxPosEl0IsVisible=0) {
      nItemsCount = _nItemsCount;
      maxPosEl0IsVisible = _maxPosEl0IsVisible;
      childsCount = Mathf.Min(_uniqueItemsCount, _nItemsCount);
      delta = _delta;
      pos0 = trnsfrm.localPosition;
      IWndTransform wr=null;
      for (int n = 0; n < childsCount; n++) {
        wr = trnsfrm.FindWnd(_itemName, n);
        wr.hasParent = true;
        wr.localPosition = delta * n;
        if (wr.window is IRedrawableListItem) (wr.window as IRedrawableListItem).onRedraw();        
      }
      setPos(0);
    }
    public override void setPos(float _fPos) {
      trnsfrm.localPosition=pos0-delta*(fPos=_fPos);
      // maxPosEl0IsVisible keeps that many indices below floor(fPos) covered. Because nLowIndex
      // starts at 0, init's setPos(0) with a value of 2 moves two children to indices -1 and -2
      // and hides them.
      int nNewLow=Mathf.FloorToInt(fPos)-maxPosEl0IsVisible;
      for (int n = 0; n < Mathf.Abs(nNewLow - nLowIndex); n++) {
        // Example: with 5 children, nLowIndex 0 and fPos 2.3, nNewLow is 2, so the two lowest
        // children move to indices 5 and 6. A jump larger than childsCount still ends covering
        // nNewLow..nNewLow+childsCount-1, because each step recycles the current extreme child.
        int nNewIndex = nLowIndex + (nNewLow > nLowIndex ? childsCount+n : -1-n);
        IWndTransform wr=getExtremeItem(nNewLow > nLowIndex);
        (wr as WndTransform).index = nNewIndex;
        wr.localPosition = delta * nNewIndex;
        if (nNewIndex < 0 || nNewIndex >= nItemsCount) wr.active = false;
        else {
          wr.active = true;
          (wr.window as IRedrawableListItem).onRedraw();        
        }
      }
      nLowIndex=nNewLow;      
    }
    IWndTransform getExtremeItem(bool _bLowest) {
      IWndTransform retval = null;
      foreach (IWndTransform wr in trnsfrm.getChilds())
        if (retval == null || (wr.index < retval.index) == _bLowest) retval = wr;
      return retval;
    }
  }
}
