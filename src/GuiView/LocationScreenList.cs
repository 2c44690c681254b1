/*
 * Shows the game's locations as a horizontally scrolling list of LocationScreen pages, one page
 * per location, and lets the player swipe between them. During a drag the list moves by a damped
 * amount from the position it had when the drag began. On release it snaps with a tween to a
 * clamped page and raises EventLocationSelect. setLocationsContent fills each page from the game
 * state, and setHighestLocation2 jumps straight to a page and locks the pages after it. All pages
 * share one AchiveModeRestriction, and their button events are re-dispatched from this list's own
 * transform.
 */
using Achive;
using Bill.Game;
using Framework;
using System;
using Framework.Tweener;
using Tweener = Framework.Tweener;
using UnityEngine;

namespace GuiView
{
    public class LocationScreenList:WndList
    {
        private float modePanelWidth;
        private int locCount = -1;
        private int currLocId = -1;
        /// <summary>
        /// One restriction tracker is handed to every LocationScreen through createChild, so all
        /// pages read the same achievement state.
        /// </summary>
        private AchiveModeRestriction achiveRestriction = new AchiveModeRestriction();
        /// <summary>
        /// Holds a page position waiting to be applied, with -1 meaning none; setLocationsContent
        /// applies it once page content is loaded and then clears it.
        /// </summary>
        private int highestLocationStore = -1;
        /// <summary>
        /// Holds the scroll position captured at the first drag move; -1 means no drag is in
        /// progress, and the end of a touch resets it.
        /// </summary>
        private float touchStart = -1;
        /// <summary>
        /// Holds the horizontal drag distance, summed in fractions of the screen width; for
        /// example, 256 px on a 1024 px screen adds 0.25.
        /// </summary>
        private float touchDelta = 0;

        private ScreenListCheck listCheck = new ScreenListCheck();

        public LocationScreenList(uint _z)
            : base(0, _z)
        {
            modePanelWidth = WndSizes.getModePanelWidth();
            locCount = 5;

            // The list builds its "screen" children through createChild, and the page lookups
            // below rely on that.
            init(locCount, new MyVector2(1, 0, CoordSpace.CS_VIEWPORT), "screen");
            ((ITouchDispatcher)addTouchZoneEverywhere(false)).addTouchListener<CmdTouchWnd>(onTouch);

            for (int i = 0; i < locCount; ++i)
            {
                // Page buttons raise events on the page's own transform; forwarding them lets a
                // single listener on the list handle every page.
                LocationScreen ls = trnsfrm.FindWnd("screen", i).window as LocationScreen;
                ((IEventDispatcher)ls.trnsfrm).addEventListener<EventButPressed>(onEventButPressed);
            }
        }


        public override IWindow createChild(string childName, int childIndex)
        {
            switch(childName)
            {
                case "screen": return new LocationScreen(childIndex, modePanelWidth, achiveRestriction);
            }
            return null;
        }



        public void setLocationsContent(CmdNGameStateChanged _ev, int _lastLocReady)
        {
            Bill.Game.Game g = _ev.getGame();
            // locCount is replaced by the game's count here, and onTouch uses it to clamp the
            // selected page.
            locCount = g.getLocationsCount();
            for (int i=0; i<locCount; ++i)
            {
                LocationScreen ls = trnsfrm.FindWnd("screen", i).window as LocationScreen;
                // Locations are numbered from 1 while pages are indexed from 0, so page i shows
                // location i + 1.
                ls.setQuestsContent( g.getLocationByIndex(i + 1) );
            }
            
            if (highestLocationStore!=-1)
            {
                setHighestLocation2(highestLocationStore, _lastLocReady);
                highestLocationStore = -1;
            }
        }

        public void setHighestLocation2(int _locPos, int _lastReady)
        {
            // Stops any running snap tween first; otherwise its onUpdate would keep calling setPos
            // and undo the jump.
            Tweener.Tweener.removeTween(onUpdate);
            currLocId = _locPos;
            setPos(_locPos);

            LocationScreen ls = trnsfrm.FindWnd("screen", _locPos).window as LocationScreen;
            for (int i=0; i<5; ++i)
            {
                LocationScreen lsh = trnsfrm.FindWnd("screen", i).window as LocationScreen;
                // Pages after _locPos are locked; for example, _locPos 2 locks pages 3 and 4. Only
                // page _lastReady gets the second flag set to true.
                lsh.setLocationLocked4(i > _locPos, i == _lastReady);
            }

            ((IEventDispatcher)trnsfrm).dispatchEvent<EventLocationSelect>(new EventLocationSelect(_locPos));
            ls.setTouchNext();
        }



        private void onEventButPressed(EventButPressed _e)
        {
            ((IEventDispatcher)trnsfrm).dispatchEvent<EventButPressed>(_e);
        }





        private void onTouch(CmdTouchWnd _cmd)
        {
            // Touches are ignored while the snap tween runs, so a new swipe can't start from a
            // moving list.
            if (Tweener.Tweener.hasTween(onUpdate))
                return;
            if (_cmd.getTouch().getTouchState()==TOUCH_STATE.TOUCH_ENDS)
            {
                // check which screen location is to be selected
                int loc = (int)(Mathf.Round(getPos()) - listCheck.checkScreenList());
                listCheck.endTouch();

                // The target page is clamped to 0..locCount-1, so a hard flick at either end can't
                // select a page that doesn't exist.
                if (loc<0)
                    loc = 0;
                if (loc >= locCount)
                    loc = locCount - 1;

                setTweenPos(loc);
                ((IEventDispatcher)trnsfrm).dispatchEvent<EventLocationSelect>(new EventLocationSelect(loc));

                // The page being left always gets setTouchFin; the newly chosen page gets
                // setTouchNext only when the selection actually changed.
                LocationScreen lsprev = trnsfrm.FindWnd("screen", currLocId).window as LocationScreen;
                lsprev.setTouchFin();
                if (currLocId!=loc)
                {
                    LocationScreen ls = trnsfrm.FindWnd("screen", loc).window as LocationScreen;
                    ls.setTouchNext();
                }

                // Clearing touchStart and touchDelta makes the next drag start fresh from the
                // snapped position.
                currLocId = loc;
                touchDelta = 0;
                touchStart = -1;
            }
            else
            {
                touchDelta += _cmd.getTouch().getDeltaTouchScreen().x/Screen.width;
                // td moves the list and tdr goes to the current page. At the first or last page, a
                // drag past the end holds the list still (td 0) and passes the negated drag to the
                // page instead.
                float td = touchDelta;
                float tdr = touchDelta;

                //touch restriction at the start and at the ond of the list 
                if (currLocId == 0 && td>0)
                {
                    td = 0;
                    tdr = -touchDelta;
                }
                if (currLocId == locCount - 1 && td<0)
                {
                    td = 0;
                    tdr = -touchDelta;
                }

                if (touchStart == -1)
                    touchStart = getPos();
                // A positive delta (finger moving right) lowers the position, moving toward
                // earlier pages.
                setPos(touchStart - correct(td));
                LocationScreen ls = trnsfrm.FindWnd("screen", currLocId).window as LocationScreen;
                ls.setTouchDelta(correct(tdr));

                listCheck.setTouch(_cmd, true);
            }
        }



        private void setTweenPos(float _newPos)
        {
            // Snaps over 0.6 seconds with ease-out sine; hasTween and removeTween look up this
            // same onUpdate callback.
            Tweener.Tweener.addTween(new TweenParams(getPos(), _newPos, 0.6f, Transition.Type.EASE_OUT_SINE, onUpdate, null, null, null));
        }
        private void onUpdate(float _val, object _params = null)
        {
            setPos(_val);
        }




        
        /// <summary>
        /// Damps a drag with k·atan(delta/k), where k = 1/(2π) ≈ 0.159. Small drags pass almost
        /// unchanged (0.1 gives 0.089), while large ones flatten toward ±0.25 (1.0 gives 0.225). So
        /// a single drag never moves the list more than a quarter page.
        /// </summary>
        private float correct(float _delta)
        {
            float k = 1 / (2f * Mathf.PI);
            float corr = k * Mathf.Atan(_delta / k);
            return corr;
        }

    }
}
