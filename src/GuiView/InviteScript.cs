/*
 * Queues incoming game invitations and shows the oldest one in the invite panel. Invites from a
 * player already in the queue are ignored. Decline dismisses the head of the queue and shows the
 * next one or hides the panel. Accept goes through the leave-PvP menu when the viewer's game has
 * already started, and otherwise accepts at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Bill.Ui;
using Bill.Game;
using com.renvoto.gameplus;
using Game;

namespace GuiView
{
	
	public class InviteScript
	{
		private IWndTransform tinv;
		private IWndTransform tMenuLeavePvp;
		/// <summary>
		/// invArr and currInvId are parallel lists. Index i of each refers to the same invite, so
		/// they must always be added to and removed from together.
		/// </summary>
		private List<IGpPlayer> invArr = new List<IGpPlayer>();
		private List<string> currInvId = new List<string>();
		
		public InviteScript()
		{
			tinv = Window.stage.FindWnd("InvitePanel", -1);
			tinv.addEventListener<EventButPressed>(
				onPlayButPressed);
			
			tMenuLeavePvp = Window.stage.FindWnd("MenuLeavePvp2", -1);
			tMenuLeavePvp.addEventListener<EventButPressed>(
				onLeavePvpButPressed);
			
			
			FW.addCmdListener<CmdInvitationReceived>(onCmdInvitationReceived);
		}
		
		private void onCmdInvitationReceived(CmdInvitationReceived _cmd)
		{
			foreach(IGpPlayer p in invArr)
			{
				if(p.getId()== _cmd.getPlayer().getId())return;
			}
			invArr.Add(_cmd.getPlayer());
			currInvId.Add(_cmd.getInvId());
			// The panel is shown only when the queue goes from empty to one entry. Later invites
			// wait until the ones before them are declined.
			if(invArr.Count==1)showFirst();
		}
		
		private void showFirst()
		{
			tinv.hasParent = true;
			(tinv.window as InviteWnd).show(invArr[0]);
		}
		
		private void onPlayButPressed(EventButPressed _e)
		{
			// Button 0 is play and button 1 is decline, as dispatched by InviteWnd.
			if(_e.butId==0)
			{
				if(MpStarted.isVwrGameStarted())
					tMenuLeavePvp.hasParent = true;
				else
					acceptInvite();
			}
			else if(_e.butId==1)
			{
				
				if(currInvId.Count!=0)
				{
					Gameplus.getMultiplayer().dismissInviteToRoom(currInvId[0]);
					invArr.RemoveAt(0);
					currInvId.RemoveAt(0);
				}
				
				if(invArr.Count!=0)
				{
					showFirst();
				}
				else
				{
					(tinv.window as InviteWnd).hide();
				}
			}
		}
		
		private void onLeavePvpButPressed(EventButPressed _e)
		{
			if(_e.butId==1)
			{
				// The state is set to the lobby before the invite is accepted.
				FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
				acceptInvite();
			}
		}
		
		private void acceptInvite()
		{
			if(currInvId.Count!=0)
			{
				Gameplus.getMultiplayer().acceptInviteToRoom(currInvId[0]);
			}
			// Accepting the head invite empties the whole queue.
			invArr.Clear();
			currInvId.Clear();
			
			tinv.hasParent = false;
		}
	}
	
}
