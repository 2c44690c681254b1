/*
 * Tracks the wait for an online opponent and drives the MenuWaitOpponent and OnlineWaitWnd windows
 * from room commands and button events. Room creation sets waitOnline, stores the socket id that
 * later goes to every setState call, and shows the first-info state. It also loads the viewer's
 * profile and photo when bNeedVwrPhoto is set. Room connection ends the wait and shows the prepare
 * state. A disconnect while waiting, or the leave button, ends it. The first instance built is the
 * one get() returns.
 */
namespace GuiView
{
public class WaitOpponentScript
{
	private  Framework.IWndTransform trMenu;
	private  Framework.IWndTransform trOnline;
	private  bool waitOnline;
	/// <summary>
	/// Starts true so the first room creation loads viewer info; it is cleared after a load and set
	/// again when a "viewer" CmdQidLoaded arrives.
	/// </summary>
	private  bool bNeedVwrPhoto = true;
	private  int socketNum;
	static private WaitOpponentScript singleton;
	
	public WaitOpponentScript ()
	{
		// Later instances leave singleton pointing at the first one.
		singleton = singleton ?? this;
		trMenu = Framework.Window.stage.FindWnd ("MenuWaitOpponent", -1);
		trMenu.addEventListener<EventButPressed>(onEventButPressed);
		
		trOnline = Framework.Window.stage.FindWnd ("OnlineWaitWnd", -1);
		trOnline.addEventListener<EventButPressed>(onEventOnlinePressed);
		
		Framework.FW.addCmdListener<Game.CmdRoomCreated>(onCmdRoomCreated);
		Framework.FW.addCmdListener<Game.CmdRoomConnected>(onCmdRoomConnected);
		Framework.FW.addCmdListener<Bill.Game.CmdGameModeStartReq>(onCmdGameModeStartReq);
		Framework.FW.addCmdListener<Game.CmdRoomDisconnected>(onCmdRoomDisconnected);
        Framework.FW.addCmdListener<Game.CmdQidLoaded>(onCmdQidLoaded);
	}
	
	static public WaitOpponentScript get ()
	{
		return singleton;
	}
	
	void onCmdQidLoaded (Game.CmdQidLoaded _cmd)
	{
        if (_cmd.getAlias() == "viewer") {
            bNeedVwrPhoto = true;
        }
	}
	
	public bool isWaitOpponent ()
	{
		return waitOnline;
	}
	
	public void showWaitWnd ()
	{
		trMenu.hasParent = true;
		(trMenu.window as GuiView.WaitOpponentWnd).setState (GuiView.WaitOpponentWndState.SHOW_LEAVE_ROOM, socketNum);
	}
	
	void onCmdRoomCreated (Game.CmdRoomCreated _cmd)
	{
		socketNum = _cmd.getSocketId();
		trMenu.hasParent = true;
		waitOnline = true;
		(trMenu.window as GuiView.WaitOpponentWnd).setState (GuiView.WaitOpponentWndState.SHOW_FIRST_INFO, socketNum);
        // Viewer info is reloaded only when bNeedVwrPhoto is set, not on every room creation.
        if (bNeedVwrPhoto) {
            (trMenu.window as GuiView.WaitOpponentWnd).loadVwrInfo(Game.SocialScript.get().getQID());
            bNeedVwrPhoto = false;
        }
	}
	
	void onCmdRoomConnected (Game.CmdRoomConnected _cmd)
	{
		waitOnline = false;
		trMenu.hasParent = true;
		if (trOnline.window != null) (trOnline.window as GuiView.OnlineWaitWnd).show (false);
		(trMenu.window as GuiView.WaitOpponentWnd).setState (GuiView.WaitOpponentWndState.SHOW_PREPARE, socketNum);
	}
	
	void onCmdGameModeStartReq (Bill.Game.CmdGameModeStartReq _cmd)
	{
		trMenu.hasParent = false;
	}
	
	void onCmdRoomDisconnected (Game.CmdRoomDisconnected _cmd)
	{
		// A disconnect is ignored unless the wait is still running, for example after the room has
		// already connected.
		if (waitOnline)
		{
			trMenu.hasParent = false;
			if (trOnline.window != null) (trOnline.window as GuiView.OnlineWaitWnd).show (false);
			waitOnline = false;
		}
	}
	
	void onEventButPressed (EventButPressed _ev)
	{
		// WaitOpponentWnd raises butId 1 from its accept button and 0 from its reject button;
		// accept opens the online window only while still waiting.
		if (_ev.butId == 1) // info online
		{
			if (waitOnline)
			{
				trOnline.hasParent = true;
				(trOnline.window as GuiView.OnlineWaitWnd).show (true);
			}
		}
		else if(_ev.butId == 0)
		{
			Gameplus.getMultiplayer().leaveRoom();
			waitOnline = false;
		}
	}
	
	void onEventOnlinePressed (EventButPressed _ev)
	{
		(trOnline.window as GuiView.OnlineWaitWnd).show (false);
		// Returning from the online window always shows the two-button leave-room state with the
		// stored socket id.
		trMenu.hasParent = true;
		(trMenu.window as GuiView.WaitOpponentWnd).setState (GuiView.WaitOpponentWndState.SHOW_LEAVE_ROOM, socketNum);
	}
}
}
