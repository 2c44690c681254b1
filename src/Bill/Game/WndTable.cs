/*
 * Builds the table view and turns touches on the playing area into either cue-ball drags or
 * cue-angle requests. In drag mode, a touch that begins within a ball radius of the last green
 * position starts a drag. Each move dispatches the new position and shows a red or green marker
 * there. Only green positions are remembered, so releasing always puts the ball back on the last
 * green spot. Outside a drag, every touch dispatches a cue angle measured from that remembered
 * spot. Turn begin resets the spot to the cue center, and the table and floor textures follow the
 * selected table property.
 */
using Framework;
using UnityEngine;

namespace Bill.Game
{
	public class WndTable: Window
	{
		public WndTable(uint _z):
		base(0, _z)
		{
			floor = trnsfrm.FindGui("Floor").guiTexture;
			floor.sizes = MyVector2.set(1.05f, 1.05f);
			floor.setURange(10f, 0.5f, Mathf.PI / 4f);
			floor.trnsfrm.position = MyVector2.set(0f, 0f, CoordSpace.CS_WORLD);
			table = trnsfrm.FindGui("Table").guiTexture;
			
			// Takes the smaller of the width and height ratios so that a 946×574 region fits
			// inside the viewport minus the fit edges; e.g. 1920×1080 with zero edges gives
			// min(2.03, 1.88) = 1.88, so the table is drawn at about 1927×1146 pixels.
			var scaleY = Mathf.Min((Screen.width - BillCamera.vwpFitEdgeLeft - BillCamera.vwpFitEdgeRight) / 946f,
				(Screen.height - BillCamera.vwpFitEdgeTop - BillCamera.vwpFitEdgeBottom) / 574f);
			table.sizes = MyVector2.set(scaleY * 1024f, scaleY * 609f, CoordSpace.CS_SCREEN);
			table.trnsfrm.localPosition = MyVector2.set(380.75f, 250.3f, CoordSpace.CS_GAME);

			// Projects the game-space corners (70.5, 95.6) and (691, 405) to screen space; the
			// rect takes its width as vec2.x - vec1.x and its height as vec1.y - vec2.y, so both
			// are positive only while the first corner projects left of and above the second.
			var vec1 = Camera.main.WorldToScreenPoint(new Vector3(BillCamera.gx2wx(70.5f), 0f, BillCamera.gy2wz(95.6f)));
			var vec2 = Camera.main.WorldToScreenPoint(new Vector3(BillCamera.gx2wx(691f), 0f, BillCamera.gy2wz(405f)));
			addTouchZoneRect(vec1.x, vec1.y, vec2.x - vec1.x, vec1.y - vec2.y).
				addTouchListener<CmdTouchWnd>(onTouch);

			dragRed = trnsfrm.FindGui("dragRed").guiTexture;
			dragGreen = trnsfrm.FindGui("dragGreen").guiTexture;

			dragRed.sizes = MyVector2.set(66, 66, CoordSpace.CS_GAME);dragGreen.sizes = MyVector2.set(66, 66, CoordSpace.CS_GAME);
			// Both drag markers stay hidden until a drag-mode turn on the viewer or an actual drag
			// shows one.
			dragRed.enabled = dragGreen.enabled = false;

			FW.addCmdListener<CmdNTurnBegins>(onCmdNTurnBegins);
			FW.addCmdListener<CmdNTurnEnds>(onCmdNTurnVwrEnds);
			FW.addCmdListener<CmdIBallsEmpty>(cmd => {
				dragRed.enabled = dragGreen.enabled = false;
			});

			FW.addCmdListener<CmdPropertySelected> (onCmdPropertySelected);

			GameProperty selectedTable;
			if (null != (selectedTable = GameProps.getSelectedByType(GamePropertyType.TABLES))){
				applyTable(selectedTable as GamePropertyTable);
			}
		}

		private bool bDrag = false;

		/// <summary>
		/// Reference axis for the cue angle; the angle is taken between the cursor offset and world
		/// +x.
		/// </summary>
		private static Vector3 vec100 = new Vector3(1f, 0f, 0f);
		private void onTouch(CmdTouchWnd tch)
		{
			// Touches made outside the viewer's turn produce neither drags nor angle requests.
			if (!BillSM.getIsTurnOnViewer()){
				return;
			}
			// Offset in world x/z from the last green ball position to the touch; it is used both
			// for the drag hit test and for the cue angle.
			var vecToCursor = new Vector3(tch.getTouch().getTouchXw() - BillCamera.gx2wx(lastGreenBitokXG), 0, tch.getTouch().getTouchZw() - BillCamera.gy2wz(lastGreenBitokYG));
			if (BillSM.getIsTurnOnViewer() && BillSM.getTurn().getIsDragModeON())
			{
				switch(tch.getTouch().getTouchState())
				{
					case TOUCH_STATE.TOUCH_BEGINS:
						// The hit test is a square, not a circle: both |dx| and |dz| must be under
						// the scaled ball radius. A touch that starts a drag also suppresses the
						// angle request below.
						bDrag = (Mathf.Abs(vecToCursor.x) < Phys.PhysWorld.BALL_RADIUS * BillCamera.SCALE() && Mathf.Abs(vecToCursor.z) < Phys.PhysWorld.BALL_RADIUS * BillCamera.SCALE());
						break;
					case TOUCH_STATE.TOUCH_MOVED:
						if (bDrag)
						{
							// init2 sets position and the drag-ended flag but not bRedZone, so
							// getIsRedZone below reads whatever the shared instance holds after
							// this dispatch.
							var cmd = CmdNBitokDraged.init2(BillCamera.wx2gx(tch.getTouch().getTouchXw()), BillCamera.wz2gy(tch.getTouch().getTouchZw()), false);
							FW.dispatchCmd(cmd);
							FW.dispatchCmd(CmdIBallSetPos.init("0", cmd.getBitokXGame(), cmd.getBitokYGame()));
							setArraws(cmd.getBitokXGame(), cmd.getBitokYGame(), cmd.getIsRedZone());
							// Red positions are shown but not remembered, so the next hit test and
							// the release both use the last green spot.
							if (!cmd.getIsRedZone())
							{
								lastGreenBitokXG = cmd.getBitokXGame();
								lastGreenBitokYG = cmd.getBitokYGame();
							}
						}
						break;
					case TOUCH_STATE.TOUCH_ENDS:
						if (bDrag)
						{
							bDrag = false;
							// On release, the marker and ball snap back to the last green spot,
							// and the drag end is announced with true; returning skips the angle
							// request for this touch.
							setArraws(lastGreenBitokXG, lastGreenBitokYG, false);
							FW.dispatchCmd(CmdIBallSetPos.init("0", lastGreenBitokXG, lastGreenBitokYG));
							FW.dispatchCmd(CmdNBitokDraged.init2(lastGreenBitokXG, lastGreenBitokYG, true));
							return;
						}
						break;
				}
			}
			// With no drag in progress, every touch state (begin, move, end) becomes a cue angle
			// request tagged with that state.
			if (!bDrag){
				FW.dispatchCmd(CmdCueAngleSetReq.init(Misc.getAngleRad(ref vecToCursor, ref vec100), tch.getTouch().getTouchState()));
			}
		}

		private float lastGreenBitokXG = 0f, lastGreenBitokYG = 0f;
		private void onCmdNTurnBegins(CmdNTurnBegins _cmd)
		{
			// The remembered spot is reset to the cue center every turn, whoever's turn it is, so
			// the drag hit test starts at the ball.
			lastGreenBitokXG = _cmd.getXgCueCenter();
			lastGreenBitokYG = _cmd.getYgCueCenter();
			if (_cmd.getIsTurnOnViewer() && _cmd.getIsDragModeON())
			{
				setArraws(_cmd.getXgCueCenter(), _cmd.getYgCueCenter(), false);
			}
		}

		IGuiTexture
			table = null,
			floor = null;

		private void onCmdNTurnVwrEnds(CmdNTurnEnds _cmd)
		{
			dragGreen.enabled = dragRed.enabled = false;
		}

		private void setArraws(float fBitokXG, float fBitokYG, bool bRed)
		{
			// Exactly one marker is enabled, red when bRed is true and green otherwise, and both
			// are moved to the same game position.
			dragGreen.enabled = !(dragRed.enabled = bRed);
			dragRed.trnsfrm.position = dragGreen.trnsfrm.position = MyVector2.set(fBitokXG, fBitokYG, CoordSpace.CS_GAME);
		}

		IGuiTexture dragRed = null, dragGreen = null;

		private void applyTable(GamePropertyTable _table)
		{
			// Texture paths come from the table property and are loaded through Resources; the
			// as-cast yields null if the loaded asset is not a Texture.
			table.texture = Resources.Load(_table.getGraphGameScr())as Texture;
			floor.texture = Resources.Load(_table.getGraphFloor())as Texture;
		}

		private void onCmdPropertySelected(CmdPropertySelected _cmd){
			// Reselecting the same property is ignored, and so is any property that is not a
			// table.
			if (_cmd.getCurrent() == _cmd.getPrevios()){
				return;
			}
			if (_cmd.getCurrent() is GamePropertyTable){
				applyTable(_cmd.getCurrent() as GamePropertyTable);
			}
		}
	}

	/// <summary>
	/// Carries a dragged ball position in game coordinates, with world conversions and red-zone and
	/// drag-ended flags. init sets the red zone on an existing instance, while init2 reuses the
	/// shared get() instance (or creates one) and sets the drag-ended flag instead.
	/// </summary>
	public class CmdNBitokDraged: CmdSingleton<CmdNBitokDraged>
	{
		private bool bDragEnded;
		private float xg;
		private float yg;
		private bool bRedZone;
		public CmdNBitokDraged(){}
		public bool getIsDragEnded(){return bDragEnded;}
		public float getBitokXGame(){return xg;}
		public float getBitokYGame(){return yg;}
		public float getBitokXWorld(){return BillCamera.gx2wx(xg);}
		public float getBitokZWorld(){return BillCamera.gy2wz(yg);}
		public bool getIsRedZone(){return bRedZone;}
		public CmdNBitokDraged init(float _xg, float _yg, bool _bRedZone){
			xg = _xg;
			yg = _yg;
			bRedZone = _bRedZone;
			return this;
		}
		public static CmdNBitokDraged init2(float _xg, float _yg, bool _bDragEnded){
			var ret = get() ?? new CmdNBitokDraged();
			ret.xg = _xg;
			ret.yg = _yg;
			ret.bDragEnded = _bDragEnded;
			return ret;
		}
	}
}
