using Bill.Game;
using UnityEngine;
using System.Collections.Generic;
using Framework;

namespace GuiView
{
	/// <summary>
	/// A queued menu must call the callback passed to showMenu3 when it is done, or the queue
	/// stops.
	/// </summary>
	public abstract class ILobbyMenuDesc
	{
		public abstract void showMenu3(LobbyMenuCallback _callFunc);
		
		public virtual void destroy()
		{
		}
	}
	
	public class LobbyMenusShow
	{
		private List<Pair<int,ILobbyMenuDesc> > menus;
		private ILobbyMenuDesc   currentMenu;
		private GameState gameState;
		
		public LobbyMenusShow()
		{
			menus = new List<Pair<int, ILobbyMenuDesc>>();
			
			FW.addCmdListener<CmdQGameStateSet>(onCmdQGameStateSet);
		}
		
		private void onCmdQGameStateSet(CmdQGameStateSet _cmd)
		{
			gameState = _cmd.getState();
			// Each entry into the lobby destroys whatever menu is current and moves on to the next
			// one.
			if(gameState == GameState.LOBBY_SCR){
				takeNext();
			}
		}
		
		private void takeNext()
		{
			if(currentMenu != null){
				currentMenu.destroy();
				currentMenu = null;
			}
			
			if(menus.Count == 0) return;
			
			currentMenu = menus[0].Value;
			menus.RemoveAt(0);
			currentMenu.showMenu3(takeNext);
		}
		
		
		public void addMenu2(ILobbyMenuDesc _tmenu, int _priority = 0)
		{
			bool add = false;
			for(int i = 0; i < menus.Count; i++){
				// The comparison is strict, so equal priorities keep arrival order. Adding a 0 to
				// [5, 0] appends it after the existing 0.
				if(_priority > menus[i].Key){
					menus.Insert(i, new Pair<int,ILobbyMenuDesc>(_priority, _tmenu));
					add = true;
					break;
				}
			}
			if(!add) menus.Add(new Pair<int, ILobbyMenuDesc>(_priority, _tmenu));
			// A count of 1 means the queue was empty before this add. Only then, with nothing
			// shown, does showing start right away.
			if(gameState == GameState.LOBBY_SCR && menus.Count == 1 && currentMenu == null){
				takeNext();
			}
		}
	}
}
