/*
 * MyTourClient holds the current and previous tour tops and fills both when the tour service
 * reports them loaded. LeadScreenScript registers that client with TourInstance. On each
 * game-state command it attaches or detaches the LeadScreen window. On entering the top screen it
 * hands the client to the window and requests the tops. When they load, the window is told to
 * redraw via topInfoChanged.
 */
using Framework;
using com.renvoto;
using com.renvoto.gameplus;
using Bill.Game;
using Bill.Game.Tour;


namespace Game
{
	public class MyTourClient : ITourClient
	{
		public delegate void LeadInfoCallback(bool _success);

		private LeadInfoCallback	callFunc;
		private LeadInfoCurr 		currTop;
		private LeadInfoPrev		prevTop;


		public MyTourClient(LeadInfoCallback _callFunc)
		{
			callFunc = _callFunc;
			currTop = new LeadInfoCurr();
			prevTop = new LeadInfoPrev();
		}


		public ILeadInfo getCurrTopInfo()
		{
			return currTop;
		}


		public ILeadInfo getPrevTopInfo()
		{
			return prevTop;
		}

		
		public override void onTopsLoaded(ITourTop current, ITourTop prev)
		{
			currTop.setTourTop(current);
			prevTop.setTourTop(prev);

			// Reports success unconditionally; the callback's flag is not used by onInfoReady.
			callFunc(true);
		}
	}

	public class LeadScreenScript
	{
		private MyTourClient		myTourClient;

	
		public LeadScreenScript()
		{
			myTourClient = new MyTourClient(onInfoReady);
			TourInstance.get().setClient(myTourClient);

			FW.addCmdListener<CmdQGameStateSet>(delegate(CmdQGameStateSet _c) {
				// The screen is attached only in TOP_SCR and detached for every other state.
				Window.stage.FindWnd("LeadScreen").hasParent = (GameState.TOP_SCR == _c.getState());
				if (GameState.TOP_SCR == _c.getState())
				{
					((GuiView.LeadScreenWnd)Window.stage.FindWnd("LeadScreen").window).setTourClient(myTourClient);

					// Loading starts after the window has the client, because topInfoChanged reads
					// the tops through it.
					TourInstance.get().loadTops();
				}
			});
		}


		private void onInfoReady(bool _success)
		{
			((GuiView.LeadScreenWnd)Window.stage.FindWnd("LeadScreen").window).topInfoChanged();
		}
	}
}
