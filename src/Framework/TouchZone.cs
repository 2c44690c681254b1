/*
 * Defines touch zones that pair an id and an optional touch listener with a hit-test shape.
 * Windows build them and ask each zone's hitTest whether a screen point falls inside it. The
 * shapes are the whole screen, a circle, a rectangle, or the screen rect of a GUI texture,
 * optionally narrowed to a sub-rect. A focuseless zone also keeps the window that owns it.
 */
using System;
using UnityEngine;

namespace Framework
{
    public class TouchZone : ITouchZone
    {
        private ITouchDispatcher disp;
        private IHitTest         test;
        private object          zoneId;
        /// <summary>
        /// Set only by TouchZoneFocuseless; a focuseless zone is passed the touch directly during
        /// focus search instead of taking focus.
        /// </summary>
        public  bool        bFocuseless {get; protected set;}

        public TouchZone(IHitTest _test, object _zoneId)
        { test = _test; zoneId = _zoneId; }
        // methodes of ITouchDispatcher are eauivalent to addTouchListener dispatchTouch of window.
        public void addTouchListener<T>(Action<T> listener, int priority = 0) where T : CmdTouchWnd
        { if (disp == null)   (disp = new TouchDispatcherSingle<T>()).addTouchListener(listener, priority); }
        public void dispatchTouch<T>(T _tch)where T : CmdTouchWnd
        { if (disp != null)   disp.dispatchTouch(_tch); }
        public bool hitTest(float _xScr, float _yScr){ return test.hitTest(_xScr, _yScr); }
        public object id { get { return zoneId; } }
        /// <summary>
        /// Plain zones report no window; only the focuseless subclass returns its owner.
        /// </summary>
        public virtual IWindow window { get { return null; } }
        public void destroy() { test.destroy(); }
    }
    public class TouchZoneFocuseless : TouchZone
    {
        IWindow wnd;
        public TouchZoneFocuseless(IWindow _wnd, IHitTest _test, object _zoneId) : base(_test, _zoneId)
        {wnd = _wnd; bFocuseless = true;}
        public override IWindow window {get {return wnd;}}
    }
    class TouchEverywhere : IHitTest
    {
        public TouchEverywhere() {}
        public bool hitTest(float _xScr, float _yScr){return true;}
        public void destroy() {}
    }
    class TouchRound : IHitTest
    {
        /// <summary>
        /// The radius is stored squared so the test needs no square root.
        /// </summary>
        float xCenterScr, yCenterScr, radiusSqr;
        public TouchRound(float _xCenterScr, float _yCenterScr, float _radius)
            {   xCenterScr = _xCenterScr; yCenterScr = _yCenterScr;
                radiusSqr = _radius * _radius; }
        /// <summary>
        /// The comparison is strict, so a point exactly on the circle misses. With centre (0,0) and
        /// radius 2, the point (1,1) gives 2 &lt; 4 and hits.
        /// </summary>
        public bool hitTest(float _xScr, float _yScr)
            {   return (_xScr - xCenterScr) * (_xScr - xCenterScr)
                     + (_yScr - yCenterScr) * (_yScr - yCenterScr) < radiusSqr; }
        public void destroy() {}
    }
    class TouchRect : IHitTest
    {
        float xLeft, yTop, width, height;
        public TouchRect(float _xLeft, float _yTop, float _width, float _height)
            {   xLeft = _xLeft; yTop = _yTop; width = _width; height = _height; }
        /// <summary>
        /// yTop is the upper edge and the rect extends downward. With xLeft 10, yTop 100, width 50
        /// and height 20, points with x in 10..60 and y in 80..100 hit, edges included.
        /// </summary>
        public bool hitTest(float _xScr, float _yScr)
            {   return _xScr >= xLeft         && _xScr <= xLeft + width
                    && _yScr >= yTop - height && _yScr <= yTop; }
        public void destroy() {}
    }
    class TouchGuiTexture : IHitTest
    {
        private IGuiTexture tex;
        bool bIgnoreTexEnable;
        public TouchGuiTexture(IGuiTexture _tex, bool _bIgnoreTexEnable= false) {tex = _tex; bIgnoreTexEnable = _bIgnoreTexEnable;}
        public bool hitTest(float _xScr, float _yScr)
        {   if (!bIgnoreTexEnable && !tex.enabled) return false;
            Rect rc = tex.GetScreenRect();
            return _xScr >= rc.xMin && _xScr <= rc.xMax
                && _yScr >= rc.yMin && _yScr <= rc.yMax; }
        public void destroy () {tex = null;}
    }
    class TouchGuiTexture2 : IHitTest
    {
        private IGuiTexture tex;
        private float xEdge, yEdge, width, height;
        bool bIgnoreTexEnable;
        public TouchGuiTexture2(IGuiTexture _tex, float _xEdge, float _yEdge, float _width, float _height, bool _bIgnoreTexEnable = false)
            {tex = _tex; xEdge = _xEdge; yEdge = _yEdge;  width = _width; height = _height; bIgnoreTexEnable = _bIgnoreTexEnable;}
        /// <summary>
        /// The sub-rect is measured from the texture's left edge and down from its top edge. For a
        /// texture rect at (0,0) sized 100x40, with xEdge 10, yEdge 5, width 20 and height 10, x in
        /// 10..30 and y in 25..35 hit.
        /// </summary>
        public bool hitTest(float _xScr, float _yScr)
            {   if (!bIgnoreTexEnable && !tex.enabled) return false;
                Rect rc = tex.GetScreenRect();
                return _xScr >= rc.xMin + xEdge         && _xScr <= rc.xMin + xEdge + width
                    && _yScr >= rc.yMin + rc.height-height-yEdge && _yScr <= rc.yMin + rc.height-yEdge; }
        public void destroy () {tex = null;}
    }
}
