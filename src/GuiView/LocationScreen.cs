/*
 * Shows one location page: a background, a progress image, a progress button per game mode, and a
 * lock or rating overlay when the location is unavailable. setQuestsContent builds the buttons
 * once from the location's modes and refreshes their progress on every call. setLocationLocked4
 * attaches or detaches the overlay and sets button visibility, and achievement unlocks re-show
 * individual buttons. Swipe input shifts the progress image and the buttons by a shared delta,
 * which tweens back to zero when the touch ends.
 */
using System;
using System.Collections.Generic;
using Framework;
using Shared;
using Bill.Game;
using UnityEngine;

using Framework.Tweener;

namespace GuiView
{
    public class LocationScreen : Window
	{
        /// <summary>
        /// Buttons keyed by mode id. The map is null until the first setQuestsContent, so lock and
        /// swipe calls made before that skip the buttons.
        /// </summary>
        private Dictionary<int, QuestProgress> buts = null;
        private QuestProgress prevBut = null;
        
        private IGuiTransform percImg;
        private float modePanelWidth;
        
        private IWndTransform lockedMenu;
        private bool locationLocked;
        private AchiveModeRestriction achModeRestriction;

        private int locationId;
        
        /// <summary>
        /// Mode id of the selected button; -1 means none has been chosen yet.
        /// </summary>
        int currButId = -1;

        /// <summary>
        /// percX0 is the progress image's resting viewport x; delta is the swipe offset added to it
        /// and passed to the buttons.
        /// </summary>
        private float percX0, delta;
 
        public LocationScreen(int _i0based, float _modePanelWidth, AchiveModeRestriction _achModeRestriction) : base(BehaviourScript.get().screen[(_i0based)], 0, 0)
        {
            // Pages 1, 2 and 3 preselect modes 4, 5 and 9. Other pages pick the first unrestricted
            // mode in setQuestsContent.
            if(_i0based == 1) currButId = 4;
            if(_i0based == 2) currButId = 5;
            if(_i0based == 3) currButId = 9;
            
            modePanelWidth = _modePanelWidth;
            achModeRestriction = _achModeRestriction;
            
            FW.addCmdListener<CmdModeUnlockedByAchive>(onModeUnlockedByAchive);

            percImg = trnsfrm.FindGui("perc");
            
            positioning();
        }

        public override IWindow createChild(string childName, int childIndex)
        { 
            switch(childName)
            {
                case "gameMode": return new QuestProgress(childIndex);
                case "lockWnd": return new LocationLockedMenu();
                case "rateWnd": return new LocationRateMenu();
                default: return null;
            }
        }

        /// <summary>
        /// Re-shows a mode's button when that mode is unlocked for this location, unless the whole
        /// location is locked or the mode has no button.
        /// </summary>
        private void onModeUnlockedByAchive(CmdModeUnlockedByAchive _cmd)
        {
            if(locationLocked) return;
            if(locationId != _cmd.locId) return;
            if(!buts.ContainsKey(_cmd.modeId)) return;

            buts[_cmd.modeId].setVisible(true);
        }

        /// <summary>
        /// Either flag attaches an overlay: the rating window when _lastReady is set, otherwise the
        /// lock window. The overlay is looked up only when none is held, so an attached one stays
        /// until an unlock detaches it.
        /// </summary>
        public void setLocationLocked4(bool _b, bool _lastReady)
        {
            locationLocked = _b || _lastReady;
            
            if(locationLocked)
            {
                if(lockedMenu == null)
                {
                    if(_lastReady) lockedMenu = trnsfrm.FindWnd("rateWnd");
                    else lockedMenu = trnsfrm.FindWnd("lockWnd");
                    lockedMenu.hasParent = true;
                }
            }
            else if(lockedMenu != null)
            {
                lockedMenu.hasParent = false;
                lockedMenu = null;
            }
            
            // A hard lock (_b) hides every button; otherwise each button is shown unless
            // achievements restrict its mode.
            if(buts!=null) foreach(var item in buts)
            {
                if(_b) {
		            item.Value.setVisible(false);
		        	}
                else 
                {
                	item.Value.setVisible(!achModeRestriction.isModeRestricred(locationId, item.Key));
                }
            }
        }

        public void setQuestsContent(GameLocation _loc)
        {
            if(_loc == null) return;

            // Buttons are created and positioned only on the first call; later calls just refresh
            // progress and selection. When a mode id repeats, the first button is kept.
            if(buts == null)
            {
                buts = new Dictionary<int, QuestProgress>();

                locationId = _loc.getID();

                foreach(GameMode md in _loc.getModes())
                {
                    int mdType = md.getID();

                    Vector3 pos = getPosById(mdType);
                    
                    IWndTransform tf = trnsfrm.FindWnd("gameMode", mdType);
                    tf.hasParent = true;

                    QuestProgress but = tf.window as QuestProgress;

                    but.setPos2(pos.x, pos.y);
                    if(!buts.ContainsKey(mdType)) buts.Add(mdType, but);

                    if(locationLocked) but.setVisible(false);
                    if(achModeRestriction.isModeRestricred(locationId, mdType))
                        but.setVisible(false);
                }    
            }

            foreach(GameMode md in _loc.getModes())
            {
                int mdType = md.getID();
               
                if(currButId == -1 && !achModeRestriction.isModeRestricred(locationId, mdType) ) currButId = mdType;

                float value = md.getProgress();
                float maxValue = md.getProgressMax();
                // Fraction complete: 3 of 4 gives 0.75, and a zero maximum gives 0 instead of
                // dividing by zero.
                float perc = maxValue == 0 ? 0 : value / maxValue;
                
                buts[mdType].setProgress(perc, md.getComplexity());
            }
            
            // The selected button is highlighted and remembered so onLobbyBut can clear it later.
            if(currButId != -1) 
            {
                buts[currButId].setSelected(true);
                prevBut = buts[currButId];
            }
        }

        /// <summary>
        /// Dispatches the press, then moves the highlight. _butId must be a key of buts or the
        /// lookup throws.
        /// </summary>
        public void onLobbyBut(int _butId)
        { 
            currButId = _butId;
            trnsfrm.dispatchEvent(new EventButPressed(currButId));

            if(prevBut != null) prevBut.setSelected(false);

            prevBut = buts[currButId];
            prevBut.setSelected(true);
        }

        /// <summary>
        /// Maps a mode id to a slot on a grid of three per row and returns viewport x and y; ids 7,
        /// 8 and 9 all land in slot 6. Integer division picks the row: id 4 becomes slot 1 (row 0,
        /// column 1), giving x = delta*2.6 and y = 0.6. Slot 6 is row 2, column 0, giving x =
        /// delta*1.5 and y = 0.2.
        /// </summary>
        public static Vector3 getPosById(int _id)
	    {
	        if (_id == 6) _id = 7;
	        else if (_id == 7) _id = 6;
	        else if (_id == 2) _id = 3;
	        else if (_id == 3) _id = 4;
	        else if (_id == 4) _id = 1;
	        else if (_id == 5) _id = 2;
	        else if (_id == 8) _id = 6;
	        else if (_id == 9) _id = 6;

	        float scrWidth = (float) Screen.width;
	        float scrHeight = (float) Screen.height;
	        float pg_w = 299.0f * scrHeight / 768;
	        // Column spacing is the screen width minus two 299-pixel margins, scaled to a
	        // 768-pixel-high layout, split into five.
	        float delta = (scrWidth - 2 * pg_w) / 5;
	
	        int lines = 3;
	        float x = delta * (0.6f + _id / lines % 2 * 1 + _id % lines * 2 + _id / lines * 0.45f);
	        float y = 0.6f - _id / lines * 0.2f;
	      
	        return new Vector3(x / scrWidth, y, 0);
	    } 

        public void setTouchDelta(float _d) 
        {
            // Content moves by half the finger offset, in the opposite direction.
            delta = - _d/2;
            updatePercPos();
            updateButtsPos();
        }

        public void setTouchFin()
        {
             // Eases the offset from its current value back to 0 over 0.6.
             Tweener.addTween(new TweenParams(delta, 0, 0.6f, Transition.Type.EASE_OUT_SINE, onUpdate));
        }

        public void setTouchNext()
        {
            // Unless the page is locked, the current mode is reported to the lobby; the content
            // then eases in from 0.4 to 0.
            if(!locationLocked && currButId != -1) 
            {
                trnsfrm.dispatchEvent(new EventButPressed(currButId));
            }
            
            Tweener.addTween(new TweenParams(0.4f, 0, 0.6f, Transition.Type.EASE_OUT_SINE, onUpdate));
        }

        private void onUpdate(float _val, object _params = null)
        {
            delta = _val;
            updatePercPos();
            updateButtsPos();
        }

        private void updatePercPos()
        {
            MyVector2 pos = percImg.localPosition;
            pos.x = percX0 + delta;
            percImg.localPosition = pos;
        }

        private void updateButtsPos()
        {
            if(buts != null) foreach(var but in buts)
            {
                but.Value.setTouchDelta(delta);
            }
        }

        private void positioning()
        {
            // Screen
            float scrWidth = (float)Screen.width;
            float scrHeight = (float)Screen.height;
            float texWidth = 1024;
            float texHeight = 768;

            // The larger of the two scales makes the 1024x768 background cover the screen,
            // cropping the other axis.
            float wndratio = Math.Max(scrWidth / texWidth, scrHeight / texHeight);

            IGuiTransform screenImg = trnsfrm.FindGui("screen");
            screenImg.guiTexture.sizes = MyVector2.set(texWidth * wndratio, texHeight * wndratio, CoordSpace.CS_SCREEN);
            screenImg.localPosition = MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);

            wndratio = scrHeight / texHeight;
            percImg.guiTexture.scaleRect(wndratio);
            // Rests the progress image left of the mode panel, shifted by a quarter of its width,
            // with its bottom edge on the screen's bottom.
            percX0 = 1f - modePanelWidth / scrWidth - percImg.guiTexture.sizes.x / 4 / scrWidth;
            percImg.localPosition = MyVector2.set(percX0, (percImg.guiTexture.sizes.y / 2) / scrHeight, CoordSpace.CS_VIEWPORT);
        }
    }
}
