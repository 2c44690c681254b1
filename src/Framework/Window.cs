/*
 * Base window that binds itself to a WndTransform node in its constructor. A transform hands
 * itself, or its parent plus a Unity transform, to the window through static setConstructorArgs
 * fields right before calling createChild. The constructor consumes and clears those fields, so
 * the setter call and the constructor must follow each other with no other window built in
 * between. Flags steer layering and activation in WndTransform, and the explicit IWindow members
 * forward to the touch-zone helpers inherited from WindowTouchable.
 */
using System;
using UnityEngine;
using Framework;
using Bill.Ui;

namespace Framework
{
    public class Window : WindowTouchable, IWindow
    {
        // hasParent == false -> external calling of transform.hasParent = true are ignored; fire event addedToStage only after hasParent = true.
        public const int HASNOPARENT_ONCREATION = 1;
        public const int TOPMOST = 2; // topmost priority among his sibles.
        public const int FOCUSELESS = 4; // usually controllers which intends processing a bunch of screens.
        public const int FULLSCREEN = 8; // if a window is full screen the lowest windows childs are deactivated.
        public static        IWndTransform stage;
        /// <summary>
        /// These three statics carry constructor arguments from setConstructorArgs to the next
        /// Window constructor and are reset to null once read.
        /// </summary>
        private static       WndTransform argTrnsfrm   = null;
        private static       WndTransform argOnlyParent= null;
        private static Transform          argTrans     = null;
        public Window(int _flags = 0, uint _z = 0) : base(_flags)
        {
            // The stage window builds its own root transform instead of reading the handed-over
            // arguments.
            if (this is WndStage)
                 trnsfrm = new WndTransformStage(this);
            else
            {
                // When a transform was handed over directly it is used as is; otherwise the parent
                // is asked for the child named after the Unity transform, which also registers it
                // with the parent's FindWnd table.
                trnsfrm = argTrnsfrm ?? argOnlyParent.FindWnd(argTrans.name);
                (trnsfrm as WndTransform).window = this;
                (trnsfrm as WndTransform).z      = _z;
                (trnsfrm as WndTransform).transform = argTrans ?? (trnsfrm as WndTransform).onlyParent.transform.Find(trnsfrm.name);
                argOnlyParent = null;
                argTrnsfrm    = null;
                argTrans      = null;

                // Bit 1 is HASNOPARENT_ONCREATION; without it the window attaches to its parent
                // immediately.
                if ((1 & flags) == 0) trnsfrm.hasParent = true; //else external hasParent = true calling are ignored. fire events addedToStage only after hasParent = true.
            } 
        }
        /// <summary>
        /// Used only on the path where a WndTransform was handed over alone; the prefab is
        /// instantiated under the parent using the suffixed name nameExt.
        /// </summary>
        public Window(UnityEngine.Object _prefab, int _flags = 0, uint _z = 0) : base(_flags)
        {
                trnsfrm = argTrnsfrm;
                argOnlyParent = null;
                argTrnsfrm    = null;
                (trnsfrm as WndTransform).window = this;
                (trnsfrm as WndTransform).z      = _z;
                (trnsfrm as WndTransform).instantiate(_prefab, (trnsfrm as WndTransform).onlyParent, (trnsfrm as WndTransform).nameExt);
        }
        /// <summary>
        /// Handing over a transform alone also clears any leftover Unity transform argument.
        /// </summary>
        public static void setConstructorArgs(WndTransform _trnsfrm) {    argTrnsfrm = _trnsfrm;   argTrans = null;}
        public static void setConstructorArgs(WndTransform _onlyPar, Transform _trans) {argOnlyParent = _onlyPar;argTrans = _trans;}

        public IWndTransform trnsfrm { get; private set; }
        public object          tag   { get;            set; }
        /// <summary>
        /// The parent window is the window of this node's parent transform.
        /// </summary>
        public IWindow parent {get { return (trnsfrm as WndTransform).onlyParent.window; }}
        private IEventDispatcher dispGen = null, dispTch = null;
        /// <summary>
        /// Touch events get a single-listener dispatcher and all other events a general one. Each
        /// is created lazily when _bCreateIfNull is true, stored on first creation, and otherwise
        /// returned as already stored, which may be null.
        /// </summary>
        private IEventDispatcher disp<EvT>(bool _bCreateIfNull= true) where EvT : class
        {
            IEventDispatcher retval;
            if (typeof(CmdTouchWnd).IsAssignableFrom(typeof(EvT)))
                return (retval = _bCreateIfNull && dispTch == null ? new EventDispatcherSingle<EvT>() : dispTch) == dispTch ? retval : (dispTch = retval);
            else
                return (retval = _bCreateIfNull && dispGen == null ? new EventDispatcher()           : dispGen) == dispGen ? retval : (dispGen = retval);
        }

        /// <summary>
        /// Returning null means no window exists for that name; the attach attempt is then undone
        /// and static-child building skips the node.
        /// </summary>
        public virtual IWindow createChild(string childName, int childIndex0based) {return null;} // used by stage and parent wnds to create child wnd depending static child transform.

        /// <summary>
        /// The explicit interface members forward to the WindowTouchable methods of the same name.
        /// </summary>
        ITouchZone IWindow.addTouchZoneGuiTexture(IGuiTexture _tex, object _zoneId, bool _bFocuseless, bool _bIgnoreTexEnable)
        { return addTouchZoneGuiTexture(_tex, _zoneId, _bFocuseless, _bIgnoreTexEnable); }
        ITouchZone IWindow.addTouchZoneGuiTexture(IGuiTexture _tex, float _xEdge, float _yEdge, float _width, float _height, object _zoneId, bool _bIgnoreTexEnable)
        { return addTouchZoneGuiTexture(_tex, _xEdge, _yEdge, _width, _height, _zoneId, _bIgnoreTexEnable); }
        ITouchZone IWindow.addTouchZoneRound(float _xCenterScr, float _yCenterScr, float _radius, object _zoneId)
        { return addTouchZoneRound(_xCenterScr, _yCenterScr, _radius, _zoneId); }
        ITouchZone IWindow.addTouchZoneRect(float _xLeft, float _yTop, float _width, float _height, object _zoneId)
        { return addTouchZoneRect(_xLeft, _yTop, _width, _height, _zoneId); }
        ITouchZone IWindow.addTouchZoneEverywhere(bool _bFocuseless)
        { return addTouchZoneEverywhere(_bFocuseless); }

        /// <summary>
        /// Exposes the constructor flags that WndTransform tests for TOPMOST and FULLSCREEN.
        /// </summary>
        int IWindow.flags { get { return flags; } }
    }


}
