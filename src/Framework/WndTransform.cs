/*
 * A node in the window tree, wrapping a Unity transform and the window bound to it. FindWnd
 * creates nodes lazily by name, and setting hasParent attaches or detaches a node. Attaching can
 * build the window through the parent's createChild and then its static children from the Unity
 * hierarchy. addChild keeps siblings sorted with topmost and higher z first, gives each a vertical
 * band in the Unity transform, and deactivates siblings hidden behind a fullscreen window. While
 * the child list is being enumerated, attach and detach are queued and applied when the last
 * enumerator is disposed. Stage events are raised down the attached subtree.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Framework
{
    public class WndTransform : GuiTransform, IEnumerable, IEnumerable<IWndTransform>, IWndTransform
    {
        public const string TAG_CS_GAME = "cs_game";
        /// <summary>
        /// Base unit for the vertical bands: z 0 always takes 0.11..0.2, and other bands are carved
        /// between 0.2 and 1.
        /// </summary>
        private const float PSHARE = 0.1F;

        public WndTransform onlyParent;
        protected bool bHasParent;
// ------------- IEventDispatcher --------------
        private IEventDispatcher disp = new EventDispatcher();
        public void addEventListener<EvT>(EvListener<EvT> listener, int p = 0)
            where EvT : class
        { disp.addEventListener(listener, p); }
        public void removeEventListener<EvT>(EvListener<EvT> listener)
            where EvT : class
        { disp.removeEventListener<EvT>(listener); }
        public void dispatchEvent<EvT>(EvT e)
            where EvT : class
        { disp.dispatchEvent<EvT>(e); }
// ---------------------------------------------
        private List<WndTransform> childs;
        /// <summary>
        /// Counts live enumerators over childs; while it is above zero, hasParent changes to
        /// children are queued in delayedHP instead of editing the list.
        /// </summary>
        private int counter;
        private List<WndTransform> delayedHP;

        public WndTransform(WndTransform _onlyParent, string _name, int _index = -1)
        {
            name = _name;
            onlyParent = _onlyParent;
            index = _index;
        }
        IEnumerator<IWndTransform> IEnumerable<IWndTransform>.GetEnumerator()
        { return new ChildsEnum(this); }
        public IEnumerable<IWndTransform> getChilds()
        { return this; }
        /// <summary>
        /// Returns the raw list, which can be null, and skips the enumerator counter, so changes
        /// made while walking it are not deferred.
        /// </summary>
        public IEnumerable<WndTransform> getChildsRemoveNotAllowed() { return childs; }
        private class ChildsEnum : IEnumerator<IWndTransform>
        {
            private WndTransform wtr;
            private int pos = -1;

            public ChildsEnum(WndTransform _wtr)
            { (wtr = _wtr).counter++; }

            object IEnumerator.Current
            { get { return null; } }
            IWndTransform IEnumerator<IWndTransform>.Current
            { get { return wtr.childs[pos]; } }
            void IDisposable.Dispose()
            {
                // The queued changes run only when the last enumerator closes. A node whose flag
                // already matches whether it is in the list is skipped. Otherwise bHasParent is
                // flipped back first, so the setter sees a real change and performs the add or
                // remove.
                if (--wtr.counter == 0 && wtr.delayedHP != null)
                {
                    List<WndTransform> wnds = wtr.delayedHP;
                    wtr.delayedHP = null;
                    foreach (WndTransform wnd in wnds)
                    {
                        if (wnd.hasParent == (wtr.childs != null && wtr.childs.Contains(wnd))) continue;
                        wnd.bHasParent = !wnd.hasParent;
                        wnd.hasParent = !wnd.hasParent;
                    }
                }
                wtr = null;
            }

            public void Reset()
            { pos = -1; }
            /// <summary>
            /// The enumerator walks childs from index 0, so nodes are visited topmost and highest z
            /// first; a null list yields nothing.
            /// </summary>
            public bool MoveNext()
            { return wtr.childs != null && ++pos < wtr.childs.Count; }
        }
        public virtual bool isOnStage { get; private set; }
        public IWindow window { get; set; }
        public uint z    { private get; set; }
        public int index { get; set; }


        public override MyVector2 localScale
        {
            // The 2D scale maps to the Unity x and z axes, leaving y, which addChild uses as the
            // band height, unchanged.
            get { return MyVector2.set(transform.localScale.x, transform.localScale.z); }
            set {
                vec.Set(value.x, transform.localScale.y, value.y);
                transform.localScale = vec;
        }}
        public override float angleDeg
        {
            set {
                // Rotates about y by the difference from the current angle, so the result is an
                // absolute angle of value degrees.
                vec.Set(0f, value - transform.localRotation.eulerAngles.y, 0f);
                transform.Rotate(vec);
        }}
        /// <summary>
        /// Children are searched from the top down, and the search stops after a fullscreen child
        /// because siblings below it are covered. If no child matches, this node's own window zones
        /// are tried. zone keeps the first hit recorded on the touch, and zone2 the latest. A
        /// focuseless hit is handed the touch right away and null is returned, so callers go on
        /// searching.
        /// </summary>
        public ITouchZone getFocusedZone(CmdTouchWndBegins _tch)
        {
            ITouchZone tzone = null;
            foreach (WndTransform wtr in getChilds())
            {
                tzone = wtr.getFocusedZone(_tch);
                if (tzone != null) return tzone;
                if (wtr.hasFlag(Window.FULLSCREEN)) break;
            }
            if ((window == null) || ((tzone = (window as WindowTouchable).getFocusedZone(_tch)) == null))
                return null;
            _tch.zone = _tch.zone ?? tzone;
            _tch.zone2 = tzone;
            if (!(tzone as TouchZone).bFocuseless) { return tzone; }
            (tzone as ITouchDispatcher).dispatchTouch(_tch);
            return null;
        }

        protected void createStaticChilds()
        {
            foreach (Transform trans in transform)
            {
                // Nodes already made through FindWnd are skipped, so a Unity child is not bound
                // twice.
                if (findables.ContainsKey(trans.name)) continue;
                if (TAG_CS_GAME == trans.tag)
                    { vec.Set(BillCamera.ax0, trans.position.y, BillCamera.ay0); trans.position = vec; }

                // The arguments must be set right before createChild, because the window
                // constructor consumes them.
                Window.setConstructorArgs(this, trans);
                IWindow wnd = (window as Window).createChild(trans.name, -1);

                if (wnd == null) continue;
                (wnd.trnsfrm as WndTransform).createStaticChilds();
                // A window that stayed detached, for example one built with
                // HASNOPARENT_ONCREATION, starts inactive.
                if (wnd.trnsfrm.hasParent == false)  wnd.trnsfrm.active = false;
            }
        }
        /// <summary>
        /// A negative index leaves the name as is; otherwise the index is appended, so "ball" with
        /// index 2 becomes "ball2".
        /// </summary>
        private string _nameExt(string _name, int _index)
        { return _index < 0 ? _name : _name+_index; }
        public string nameExt { get { return _nameExt(name, index); } }
        private Dictionary<string, WndTransform> findables = new Dictionary<string, WndTransform>();
        /// <summary>
        /// Returns the existing node under the suffixed name, or creates, registers and returns a
        /// new detached node. Repeated calls give the same instance.
        /// </summary>
        public IWndTransform FindWnd(string _name, int _index = -1)
        {
            WndTransform wtransf;
            if (!findables.TryGetValue(_nameExt(_name, _index), out wtransf))
                findables.Add((wtransf = new WndTransform(this, _name, _index)).nameExt, wtransf);
            return wtransf;
        }

        public bool hasParent
        {
            get { return bHasParent; }
            set {
                // Setting the same value again does nothing.
                if (!(value ^ hasParent)) return;

                // The flag is set before any window is created, so the window constructor's own
                // hasParent = true is a no-op and does not recurse.
                bHasParent = value;
                // The first attach of a windowless node asks the parent's window to create one. If
                // it returns null, the flag is reverted and nothing is attached.
                if (value && (window == null) && (onlyParent.window != null))
                {
                    Window.setConstructorArgs(this);
                    if ((onlyParent.window as Window).createChild(name, index) != null)
                        createStaticChilds();
                    else
                    {
                        bHasParent = false;
                        return;
                    }
                }

                // While the parent is being enumerated, the change is queued once and bHasParent
                // already holds the new value; the list edit waits for the enumerator's Dispose.
                if (onlyParent.counter > 0)
                {
                    onlyParent.delayedHP = onlyParent.delayedHP ?? new List<WndTransform>();
                    int i = onlyParent.delayedHP.IndexOf(this);
                    if (i == -1) onlyParent.delayedHP.Add(this);
                    return;
                }

                if (value)  onlyParent.addChild(this);
                else        onlyParent.removeChild(this);
                (this as IGuiTransform).active = value;
            }}
        protected virtual float zMinNorm {get; set;}
        protected virtual float zMaxNorm {get; set;}
        private void addChild(WndTransform _child)
        {
            childs = childs ?? new List<WndTransform>();
            int ichild = 0;
            float ymin = float.NaN, ymax = float.NaN;
            // This is true only when the child has both TOPMOST and FULLSCREEN, and then every
            // existing sibling is deactivated.
            bool bTopMost = _child.hasFlag(Window.TOPMOST | Window.FULLSCREEN);

            // A TOPMOST child without FULLSCREEN skips the scan and is inserted at index 0.
            if (!(_child.hasFlag(Window.TOPMOST)) || bTopMost)
                foreach (WndTransform child in childs)
                {
                    if (bTopMost)
                        (child as IGuiTransform).active = false;
                    else
                    if ((_child.z >= child.z) && (!child.hasFlag(Window.TOPMOST)))
                    {
                        if (_child.z == child.z) {ymin = child.zMinNorm; ymax = child.zMaxNorm;}
                        if (!_child.hasFlag(Window.FULLSCREEN))  break;
                        bTopMost = true;
                        (child as IGuiTransform).active = false;
                    }
                    else
                    {
                        // Siblings that stay above are counted to find the index; if one of them
                        // is fullscreen, the new child starts inactive.
                        ichild++;
                        if (child.hasFlag(Window.FULLSCREEN))
                            (_child as IGuiTransform).active = false;
                    }
                }
            if (float.IsNaN(ymin))
            {
                // z 0 always gets 0.11..0.2.
                if (_child.z == 0)     {ymin = PSHARE + PSHARE/10; ymax = PSHARE*2;}
                else
                {
                    // Otherwise the band is the middle third of the gap between the sibling below,
                    // or 0.2, and the sibling above, or 1. With no siblings and z 10 this gives
                    // about 0.467..0.733; adding z 5 after that gives about 0.289..0.378.
                    float ymaxPrev = ichild == childs.Count ? PSHARE*2 : childs[ichild].zMaxNorm;
                    float yminPrev = (ichild == 0) ?          1      : childs[ichild-1].zMinNorm;
                    ymin = ymaxPrev+(yminPrev-ymaxPrev)/3;   ymax = ymaxPrev+(yminPrev-ymaxPrev)/3*2;
                }
            }
            _child.zMinNorm = ymin;  _child.zMaxNorm = ymax;
            // The band is applied as the local y position and the local y scale of the Unity
            // transform.
            vec = _child.transform.localPosition;   vec.y = ymin;
            _child.transform.localPosition = vec;   vec = _child.transform.localScale;   vec.y = (ymax-ymin);
            _child.transform.localScale    = vec;
            childs.Insert(ichild, _child);

            // Stage events fire only when this node is itself on the stage, and they run through
            // the child's whole subtree.
            if (isOnStage)  _child.recurFireAddToRemFromStage(true);
        }
        private void removeChild(WndTransform _child)
        {
            int i = childs.IndexOf(_child);
            if (i == -1)  return;
            childs.RemoveAt(i);

            // When a fullscreen child leaves, the siblings below it are reactivated down to and
            // including the next fullscreen one.
            if (_child.hasFlag(Window.FULLSCREEN))
            {
                for (; i < childs.Count; i++)
                {
                    WndTransform child;
                    ((child = childs[i]) as IGuiTransform).active = true;
                    if (child.hasFlag(Window.FULLSCREEN)) break;
                }
            }
            if (isOnStage)  _child.recurFireAddToRemFromStage(false);
        }
        private void onAddedToStage()
            {isOnStage = true;   if (window is IAddedToStage)     (window as IAddedToStage).    onAddedToStage();}
        private void onRemovedFromStage()
            {isOnStage = false;  if (window is IRemovedFromStage) (window as IRemovedFromStage).onRemovedFromStage();}
        /// <summary>
        /// The node fires first and then each attached child, depth first.
        /// </summary>
        private void recurFireAddToRemFromStage(bool _bAdd)
        {
            if (_bAdd)  onAddedToStage();  else  onRemovedFromStage();
            foreach (IWndTransform child in getChilds())
                (child as WndTransform).recurFireAddToRemFromStage(_bAdd);
        }

        /// <summary>
        /// All requested bits must be set; a node with no window has no flags.
        /// </summary>
        private bool hasFlag(int _flag)
        { return (window != null) && (_flag == (window.flags & _flag)); }
    }
}
