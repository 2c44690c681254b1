/*
 * Drives the lobby screen: a location list, a mode panel with a start button, a shop button and a
 * selected-location display. All of them are found as child windows and attached when the window
 * is built. Selecting a location stores its 1-based id. Pressing a mode button records the mode,
 * shows its award, re-evaluates restrictions and re-dispatches the event upward. The start button
 * either starts a local game behind a wait screen or routes modes 6, 7 and 9 through sign-in and
 * multiplayer calls. The shared fields currLocId, mode and highestLocation gate both the
 * restriction check and whether the panel is hidden.
 */
using System;
using Framework;
using Shared;
using Bill.Game;

namespace GuiView
{
    public class LobbyScreen : Window
	{
        /// <summary>
        /// Holds the first LobbyScreen built; later instances leave it unchanged, so get() keeps
        /// returning the first one.
        /// </summary>
        private static LobbyScreen singleton;

        private IWndTransform tModePanel;
        private IWndTransform tShopBut;
        private IWndTransform tLocationList;
        private IWndTransform tSelectShow;

        private PropRestriction propRest;
        private TimeRestriction timeRest;

        /// <summary>
        /// Mode id from the last mode button pressed; stays 0 until one is pressed.
        /// </summary>
        private int mode;
        /// <summary>
        /// Location and mode saved when onStartBut starts a sign-in, replayed by onCmdSignIn.
        /// </summary>
        private int storedLoc;
        private int storedMode;
        
        /// <summary>
        /// Index of the highest unlocked location. While it is -1, checkRestriction returns early
        /// for every location, since currLocId 1 is greater than -1 + 1.
        /// </summary>
        private int highestLocation = -1;
        /// <summary>
        /// Never reassigned here, so locations above 4 are treated as not ready. The value is
        /// passed to the list and returned by getHighestReadyLocation.
        /// </summary>
        private int lastReadyLocation = 4;
        /// <summary>
        /// 1-based id of the selected location, as passed to Game.getLocationByIndex.
        /// </summary>
        private int currLocId = 1;
        
        public static LobbyScreen get() { return singleton; }
        
        private ModePanel modePanel { get { return tModePanel.window as ModePanel; } }
        private ShopBut shopBut { get { return tShopBut.window as ShopBut; } }
        private LocationScreenList locationList { get { return tLocationList.window as LocationScreenList; } }
        private ScreenSelectedShow selectShow { get { return tSelectShow.window as ScreenSelectedShow; } }
        
        public LobbyScreen(int _flags, uint _z) : base(_flags, _z) 
        {
            singleton = singleton ?? this;
            propRest = new PropRestriction();
            timeRest = new TimeRestriction();

            tModePanel = trnsfrm.FindWnd("RModePanel");
            // Start-button presses from the mode panel go to onStartBut. Mode-button presses and
            // location picks from the list go to onModeBut and onLocationSelect.
            tModePanel.addEventListener<EventButPressed>(onStartBut, 0);
            tModePanel.hasParent = true;

            tShopBut = trnsfrm.FindWnd("ShopBut");
            tShopBut.hasParent = true;

            tSelectShow = trnsfrm.FindWnd("LocShow");
            tSelectShow.hasParent = true;
            
            tLocationList = trnsfrm.FindWnd("ListCont");
            tLocationList.addEventListener<EventButPressed>(onModeBut, 0);
            tLocationList.addEventListener<EventLocationSelect>(onLocationSelect, 0);
            tLocationList.hasParent = true; 

            FW.addCmdListener<CmdNGameStateChanged>(onCmdNGameStateChanged);
            
            FW.addCmdListener<CmdShopOfPropsClose>(delegate(CmdShopOfPropsClose _c)
            {            
            	checkRestriction();
            });
           
            // The lobby stays attached only while the lobby state is set, and its restrictions are
            // refreshed on each entry; any other state detaches it.
            FW.addCmdListener<CmdQGameStateSet>((CmdQGameStateSet _c)=> 
            {
                if(_c.getState() == GameState.LOBBY_SCR)
                {
                	trnsfrm.hasParent = true;
                	checkRestriction();
                }
                else trnsfrm.hasParent = false;
            });

            FW.addCmdListener<Game.CmdSignIn>(onCmdSignIn);

            addTouchZoneEverywhere(false);
        }

        /// <summary>
        /// Builds the child window for each id looked up in the constructor; any other id yields
        /// null.
        /// </summary>
        public override IWindow createChild(string _childId, int childIndex)
        { 
            switch(_childId)
            {
                case "LocShow": return new ScreenSelectedShow(1, 5);
                case "RModePanel": return new ModePanel(1);
                case "ShopBut": return new ShopBut(1);
                case "ListCont": return new LocationScreenList(0);
                default: return null;
            }
        }

        private void onCmdNGameStateChanged(CmdNGameStateChanged _ev)
        {
            // Hands the game state and the ready-location cap to the list so it can fill its
            // entries.
            locationList.setLocationsContent(_ev, lastReadyLocation);
        }

		/// <summary>
		/// Sets the mode panel's restriction banner for the current location and mode. It does
		/// nothing for mode 8, for locations above the highest unlocked one and for locations
		/// beyond the ready cap.
		/// </summary>
		private void checkRestriction()
        {
        	if(currLocId > highestLocation + 1 || currLocId > lastReadyLocation) return;
        	
            if(mode == 8) return;

        	int complexity = Bill.Game.Game.get().getLocationByIndex(currLocId).getMode(mode).getComplexity();
            // A non-null result carries one or more limits; a field of -1 means that limit does
            // not apply.
            RestDesc rest = propRest.isRestricted(currLocId, mode, complexity);
            
            GamePropertyType titType = GamePropertyType.NONE;
            string title = "";
            if(rest != null)
            {
                if(rest.ballsRait != -1)
                {
                    title = RestTitle.GetTitle("ball");
                    title = title.Replace("%", (rest.ballsRait).ToString());
                    titType = GamePropertyType.BALLS;
                }

                if(rest.tableRait != -1)
                {
                    title = RestTitle.GetTitle("table");
                    title = title.Replace("%", (rest.tableRait).ToString());
                    titType = GamePropertyType.TABLES;
                }

                if(rest.cueForce != -1)
                {
                    title = RestTitle.GetTitle("cuef");
                    title = title.Replace("%", (rest.cueForce).ToString());
                    titType = GamePropertyType.CUES;
                }
                
                if(rest.cueHelp != -1)
                {
                    title = RestTitle.GetTitle("cueh");
                    title = title.Replace("%", (rest.cueHelp).ToString());
                    titType = GamePropertyType.CUES;
                }

                if(rest.cueSpin != -1)
                {
                    title = RestTitle.GetTitle("cues");
                    title = title.Replace("%", (rest.cueSpin).ToString());
                    titType = GamePropertyType.CUES;
                }

                if(rest.totalRait != -1)
                {
                    title = RestTitle.GetTitle("total");
                    title = title.Replace("%", (rest.totalRait).ToString());
                }
            }

            // A property restriction takes priority over the tournament timer below.
            if(title != "")
            {
                modePanel.setRestriction(true, title, titType, false, 0);
                return;
            }

            // Mode 2 is blocked with a countdown while the seconds left until the tournament start
            // are non-zero.
            if(mode == 2)
            {
                uint secs = GameModeTournament.updateSecsLeftTillStart();
                if(secs != 0)
                {
                    modePanel.setRestriction(true, RestTitle.GetTitle("time"), GamePropertyType.NONE, true, secs);
                    return;
                }
            }
            // No limit applies, so the banner is cleared.
            modePanel.setRestriction(false, "", GamePropertyType.NONE, false, 0);  
        }

        /// <summary>
        /// Order matters here: the mode is stored first, so the award lookup and checkRestriction
        /// both use the new mode before the event is passed on.
        /// </summary>
        private void onModeBut(EventButPressed _ev)
        {
            mode = _ev.butId;
            int award = 0;
            GameCurrency currency;

        	Bill.Game.Game.get().getLocationByIndex(currLocId).getMode(mode).getAwardCurrency(out award, out currency);
            modePanel.changeMode(_ev.butId, award); 
            
            checkRestriction();

	        trnsfrm.dispatchEvent(_ev);
        }

        /// <summary>
        /// List indices are 0-based and locations are addressed 1-based, so index 0 selects
        /// location 1.
        /// </summary>
        private void onLocationSelect(EventLocationSelect _ev)
        {
        	currLocId = _ev.locId + 1;
        	
        	selectShow.setSelectedLoc(currLocId);

        	// The panel hides when the index is above the highest unlocked location, or at or past
        	// the ready cap; index 4 with cap 4 hides it. Only the not-yet-unlocked case shows a
        	// message: the location title followed by the rank that unlocks it.
        	modePanel.hidePanel(_ev.locId > highestLocation || _ev.locId > lastReadyLocation - 1, _ev.locId > highestLocation ? RestTitle.GetTitle("location") + " " + BarCompleteScript.getUnlockedRank(currLocId).ToString() : "");
        }
        
        /// <summary>
        /// Modes 6, 7 and 9 need a signed-in user. When signed out, the choice is saved and sign-in
        /// is started with tag 1, which onCmdSignIn matches to resume.
        /// </summary>
        private void onStartBut(EventButPressed _ev)
        {
            if(mode == 6 || mode == 7 || mode == 9)
            {
                if(!Gameplus.getAuth().isSignedIn())
                {
                    storedLoc = currLocId;
                    storedMode = mode;
                    Gameplus.getAuth().signIn(1);
                    return;
                }
            }

            startMode(currLocId, mode);
        }

        private void onCmdSignIn(Game.CmdSignIn _cmd)
        {
            // Only sign-ins tagged 1 by onStartBut resume the stored choice.
            if(_cmd.getUserInt() == 1) startMode(storedLoc, storedMode);
        }

        /// <summary>
        /// Mode 6 first checks for a pending opponent wait, then the entry bid, before creating an
        /// auto-match room with variant 0. Mode 9 does the same without the bid check, using
        /// variant 5. Mode 7 opens the friend-invite box. In all three, a signed-out user gets the
        /// sign-in menu instead. Other modes show the loading screen and start later through
        /// delayedStart.
        /// </summary>
        private void startMode(int _locId, int _modId)
        {
            if(_modId == 6)
            {
                if(Gameplus.getAuth().isSignedIn())
                {
                    if(WaitOpponentScript.get().isWaitOpponent())
                    {
                        WaitOpponentScript.get().showWaitWnd();
                    }
                    else
                    {
                        GameMode md = Bill.Game.Game.get().getLocationByIndex(_locId).getMode(_modId);
                        if(EnterScript.get().checkEnterBid(md))
                            Gameplus.getMultiplayer().createAutoMatchRoom(_locId, 0, false);
                    }
                }
                else FW.dispatchCmd(CmdDisplaySignInMenu.init(SaleLocalize.GetText("SignIn4OnlineDesc")));
            }
            else if(_modId == 7)
            {
                if(Gameplus.getAuth().isSignedIn())
                {
                    Gameplus.getMultiplayer().showInviteFriendsBox();
                }
                else FW.dispatchCmd(CmdDisplaySignInMenu.init(SaleLocalize.GetText("SignIn4OnlineDesc")));
            }
            else if(_modId == 9)
            {
                if(Gameplus.getAuth().isSignedIn())
                {
                    if(WaitOpponentScript.get().isWaitOpponent())
                    {
                        WaitOpponentScript.get().showWaitWnd();
                    }
                    else
                    {
                        Gameplus.getMultiplayer().createAutoMatchRoom(_locId, 5, false);
                    }
                }
                else FW.dispatchCmd(CmdDisplaySignInMenu.init(SaleLocalize.GetText("SignIn4OnlineDesc")));
            }
            else
            {
                FW.dispatchCmd(Game.CmdSwitchToWaitScreen.init(true, GameLocalize.GetText("loading")));     
                
                // The game-state switch and the start request run later through OnceCall, after
                // the wait-screen command has gone out.
                new Shared.OnceCall(delayedStart, 1);
            }
        }

        private void delayedStart()
        {  
            // Reads currLocId and mode at the moment it runs. It switches to the game screen
            // before requesting the mode start.
            FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
            GameMode md = Bill.Game.Game.get().getLocationByIndex(currLocId).getMode(mode);
            FW.dispatchCmd(CmdGameModeStartReq.init(md, true, 0));
        }
               
        /// <summary>
        /// Stores the highest unlocked index and forwards it to the list together with the ready
        /// cap.
        /// </summary>
        public void setHighestLocation(int _locId)
        {
            highestLocation = _locId;
            
            locationList.setHighestLocation2(highestLocation, lastReadyLocation);
        }

        public int getHighestReadyLocation()
        {
            return lastReadyLocation;
        }
    }
}
