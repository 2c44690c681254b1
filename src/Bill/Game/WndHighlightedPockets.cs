/*
 * Shows highlight sprites over the six table pockets and lets the player pick one by touch.
 * Touching a sprite dispatches CmdNPocketSelectReq with that sprite's index, and the selection
 * comes back as CmdNPocketSelected, which turns on only the matching sprite. The window is
 * attached when a turn begins with getIsSelectLooza() true, which also requests pocket 0 as the
 * starting choice, and detached on every other turn start. Pocket textures follow the selected
 * table property, applied at construction and on each table CmdPropertySelected.
 */
namespace Bill.Game
{
    using Framework;
    using UnityEngine;

	/// <summary>
	/// Request to select a pocket, using the 0-based index that the window assigns as touch zone
	/// id.
	/// </summary>
	public class CmdNPocketSelectReq : CmdSingleton<CmdNPocketSelectReq>
	{
		private 	int 	nPockSelected;
		
		public 	CmdNPocketSelectReq()
		{
		}
		
		public 	int		getPocketSelected()
		{
			return nPockSelected;
		}
		
		public static CmdNPocketSelectReq 	init(int _nPockSelected)
		{
			CmdNPocketSelectReq rm = get() ?? new CmdNPocketSelectReq();
					
			rm.nPockSelected = _nPockSelected;
					
			return rm;
		}
	}

	/// <summary>
	/// Confirmation of the selected pocket; only this command changes which sprite is lit.
	/// </summary>
	public class CmdNPocketSelected : CmdSingleton<CmdNPocketSelected>
	{
		private 	int 	nPockSelected;
		
		public 	CmdNPocketSelected()
		{
		}
		
		public 	int		getPocketSelected()
		{
			return nPockSelected;
		}
		
		public static CmdNPocketSelected	init(int _nPockSelected)
		{
			CmdNPocketSelected rm = get() ?? new CmdNPocketSelected();
					
			rm.nPockSelected = _nPockSelected;
					
			return rm;
		}
	}

    public class WndHighlightedPockets : Window
    {
		const float POCK_DIM = 91.989334f;

		public WndHighlightedPockets( uint _z ) : base(1, _z) 
		{
			// Starts at -1 so the pre-increment in the switch gives 0 for the first child and the
			// same value is then reused as zone id.
			int n = -1;
			
			var size = new MyVector2(POCK_DIM, POCK_DIM, CoordSpace.CS_GAME);
			// The negated height is applied to every sprite, since size is shared by each
			// iteration.
			size.y = -size.y;
			
			foreach(IGuiTransform gui in trnsfrm.enumeratorGui(true))
			{
				gui.guiTexture.sizes = size;
				
				// Cases 0 to 5 place the six pockets; a seventh or later child keeps its existing
				// position but still gets a touch zone with its index.
				switch(++n)
				{
					case 0:
						gui.localPosition = MyVector2.set(88f, 113.5f, CoordSpace.CS_GAME);
						break;
					case 1:
						gui.localPosition = MyVector2.set(381, 102f, CoordSpace.CS_GAME);
						break;
					case 2:
						gui.localPosition = MyVector2.set(677, 110f, CoordSpace.CS_GAME);
						break;
					case 3:
						gui.localPosition = MyVector2.set(677f, 388.5f, CoordSpace.CS_GAME);
						break;
					case 4:
						gui.localPosition = MyVector2.set(381, 399f, CoordSpace.CS_GAME);
						break;
					case 5:
						gui.localPosition = MyVector2.set(88, 388.5f, CoordSpace.CS_GAME);
						break;
				}
                
                // Zone id is the child's index n, so onPocketTouched can turn the touched zone
                // straight back into a pocket number.
                addTouchZoneGuiTexture(gui.guiTexture, n, false, true).addTouchListener<CmdTouchWndBegins>(onPocketTouched);
			}
			
			// Applies the current table at construction, because CmdPropertySelected only fires on
			// later changes.
			if(GameProps.getSelected<GamePropertyTable>() != null)
			{
				onTableChanged(GameProps.getSelected<GamePropertyTable>());
			}
			
			FW.addCmdListener<CmdPropertySelected>((CmdPropertySelected _cmd)=>
			{
				if(_cmd.getCurrent() is GamePropertyTable)
				{
					onTableChanged(_cmd.getCurrent() as GamePropertyTable);
				}
			});
			
			FW.addCmdListener<CmdNTurnBegins>(onCmdNTurnBegins);
			FW.addCmdListener<CmdNTurnEnds>(onCmdNTurnEnds);
			
			FW.addCmdListener<CmdNPocketSelected>(onCmdNPocketSelected);
		}

		void onPocketTouched(CmdTouchWndBegins _tch)
		{
			// Ignores touches whose zone belongs to some other window; a zone with a null window
			// is still accepted.
			if(_tch.zone2.window != null && !(_tch.zone2.window is WndHighlightedPockets))
			{
				return;
			}
			FW.dispatchCmd(CmdNPocketSelectReq.init((int)_tch.zone2.id));
		}
		
		void onCmdNPocketSelected(CmdNPocketSelected _cmd)
		{
			lightPocket(_cmd.getPocketSelected());
		}
		
		void onCmdNTurnBegins(CmdNTurnBegins _cmd)
		{
			if(_cmd.getIsSelectLooza())
			{
                trnsfrm.hasParent = true;
				// Preselects pocket 0 so one pocket is lit as soon as the selection turn starts.
				FW.dispatchCmd(CmdNPocketSelectReq.init(0));
			}
			else
			{
				trnsfrm.hasParent = false;
			}
		}

		void onCmdNTurnEnds(CmdNTurnEnds _cmd)
		{
		}
		
		/// <summary>
		/// Lights at most one sprite: for an index of -1 or one past the last child every sprite is
		/// disabled.
		/// </summary>
		void lightPocket(int _iPocket0based)
		{
			int n = 0;
			foreach(var gui in trnsfrm.enumeratorGui(false))
			{
				gui.guiTexture.enabled = _iPocket0based == n++;
			}
		}
		
		void onTableChanged(GamePropertyTable _table)
		{
			int n = 0;
			foreach(var gui in trnsfrm.enumeratorGui(false))
			{
				// Texture path is built from the table id and child index, e.g. table id 3 and the
				// third child load "materials/props/tables/3/p2"; a missing resource leaves the
				// texture null.
				gui.guiTexture.texture = Resources.Load("materials/props/tables/"+_table.getID()+"/p"+(n++)) as Texture;
			}
		}
    }
    
}
