/*
 * The leaderboard screen, with two tabs (0 current tour, otherwise previous) plus TopList and
 * VwrWnd children. refreshTop feeds the selected tab's info to the list and the viewer card, then
 * restores that tab's saved scroll position. The list's callback records each position and shows
 * or hides the viewer card.
 */
using UnityEngine;
using Framework;
using Bill;
using com.renvoto.gameplus;

namespace GuiView
{
	public class LeadScreenWnd : Window
	{
		private Game.MyTourClient		myTourClient;
		private LeadGuiElems			leadGuiElems;
		private int						currTop;
		private float					pos1;
		private float					pos2;
		
		/// <summary>
		/// The first info received selects tab 0; later updates only refresh the tab already
		/// chosen.
		/// </summary>
		private bool					isFirstInfo = true;

		
		public LeadScreenWnd(int _flags, uint _z) : base(BehaviourScript.get().prefabLeadScreen, _flags, _z)
		{
			new Game.LeadTabButts(trnsfrm, switchTop);
			leadGuiElems = new LeadGuiElems(trnsfrm);
		}
		

		public void setTourClient(Game.MyTourClient _myTourClient)
		{
			myTourClient = _myTourClient;
		}


		public void topInfoChanged()
		{
			if (isFirstInfo)
			{
				switchTop(0);
				isFirstInfo = false;
			}
			else
			{
				refreshTop();
			}
		}


		private void switchTop(int _top)
		{
			currTop = _top;
			refreshTop();
		}


		private void refreshTop()
		{
			Game.ILeadInfo leadInfo = (0 == currTop) ? myTourClient.getCurrTopInfo() : myTourClient.getPrevTopInfo();
			((Game.LeadListWnd)trnsfrm.FindWnd("TopList", -1).window).setTopInfo(leadInfo);
			((Game.LeadListWnd)trnsfrm.FindWnd("TopList", -1).window).redraw();
			// Shown here first; the setPos call below then runs isVwrOnRight, which may hide it
			// again.
			trnsfrm.FindWnd("VwrWnd", -1).hasParent = true;
		
			IGpPlayer viewer = null;
			// Without auth the viewer card gets a null player, which hides its name, cash and
			// photo.
			if (Gameplus.getAuth() != null)
			{
				viewer = Gameplus.getAuth().getViewer();
			}
			((Game.LeadItemWnd)trnsfrm.FindWnd("VwrWnd", -1).window).setContent(leadInfo.getVwrPosIndex1Based(), leadInfo.getVwrCash(), viewer);
			((Game.LeadListWnd)trnsfrm.FindWnd("TopList", -1).window).setPos(0 == currTop ? pos1 : pos2);
		}


		private void isVwrOnRight(bool _b, float _pos)
		{
			// Scroll positions are kept per tab, so switching tabs restores where each was left.
			if (0 == currTop)
				pos1 = _pos;
			else
				pos2 = _pos;

			trnsfrm.FindWnd("VwrWnd", -1).hasParent = _b;
		}
		

		public override IWindow createChild(string childName, int childIndex0based)
		{
			switch (childName)
			{
			case "TopList":
				return new Game.LeadListWnd(isVwrOnRight);
			case "VwrWnd":
				return new Game.LeadItemWnd(15);
			default:
				return null;
			}
		}
	}
}
