/*
 * Stores a window's touch zones and finds the first zone under a touch point. Each add method
 * wraps a hit-test shape in a TouchZone and appends it. Only the GUI-texture and everywhere
 * variants can make a focuseless zone tied to this window. Lookup checks zones in the order they
 * were added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class WindowTouchable
    {
        /// <summary>
        /// Holds null when there are no zones, the zone itself when there is one, and a List once a
        /// second zone is added.
        /// </summary>
        private object tzones = null;
        public WindowTouchable(int _flags)  { flags = _flags; }
        public int flags { get; private set; }


        public ITouchZone addTouchZoneGuiTexture(IGuiTexture _tex, object _zoneId = null, bool _bFocuseless = false, bool _bIgnoreTexEnable = false)
        { return addTouchZone(new TouchGuiTexture(_tex, _bIgnoreTexEnable), _zoneId, _bFocuseless); }
        /// <summary>
        /// This sub-rect variant, like the round and rect variants, always creates a zone that
        /// takes focus.
        /// </summary>
        public ITouchZone addTouchZoneGuiTexture(IGuiTexture _tex, float _xEdge, float _yEdge, float _width, float _height, object _zoneId = null, bool _bIgnoreTexEnable = false)
        { return addTouchZone(new TouchGuiTexture2(_tex, _xEdge, _yEdge, _width, _height, _bIgnoreTexEnable), _zoneId); }
        public ITouchZone addTouchZoneRound(float _xCenterScr, float _yCenterScr, float _radius, object _zoneId = null)
        { return addTouchZone(new TouchRound(_xCenterScr, _yCenterScr, _radius), _zoneId); }
        public ITouchZone addTouchZoneRect(float _xLeft, float _yTop, float _width, float _height, object _zoneId = null)
        { return addTouchZone(new TouchRect(_xLeft, _yTop, _width, _height), _zoneId); }
        public ITouchZone addTouchZoneEverywhere(bool _bFocuseless= false)
        { return addTouchZone(new TouchEverywhere(), null, _bFocuseless); }
        /// <summary>
        /// Returns the first zone, in the order added, whose hit test accepts the touch's screen
        /// point, or null if none does.
        /// </summary>
        public ITouchZone getFocusedZone(CmdTouchWndBegins _tch)
        {
            if (tzones == null) return null;
            if (tzones is ITouchZone)
            {
                ITouchZone tzone = tzones as ITouchZone;
                if (tzone.hitTest(_tch.getTouch().getTouchScreen().x, _tch.getTouch().getTouchScreen().y))  return tzones as ITouchZone;
                return null;
            }
            foreach (ITouchZone tzont in (tzones as List<ITouchZone>))
                if (tzont.hitTest(_tch.getTouch().getTouchScreen().x, _tch.getTouch().getTouchScreen().y))    return tzont;
            return null;
        }
        private ITouchZone addTouchZone(IHitTest _test, object _zoneId, bool _bFocuseless = false)
        {
            // A focuseless zone keeps a reference to this window so the touch can be routed to it
            // without giving it focus.
            ITouchZone retval = _bFocuseless ? new TouchZoneFocuseless(this as IWindow, _test, _zoneId) : new TouchZone(_test, _zoneId);
            if (tzones == null)   tzones = retval;
            else
            {
                // On the second add, the single zone is moved into a new list ahead of the new
                // one, so the order added is kept.
                if (tzones is ITouchZone)
                    tzones = new List<ITouchZone> { tzones as ITouchZone };
                (tzones as List<ITouchZone>).Add(retval);
            }
            return retval;
        }
     }
}
