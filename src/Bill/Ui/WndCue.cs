/*
 * Draws the cue sprite and its shadow and keeps them following game commands. The window moves to
 * the ball on CmdCueAttachBall, rotates on CmdCueAngleChanged, and reshapes the cue from tension
 * and spin, with updateCueVisState recomputing both sprites from the three stored values. Its
 * texture comes from the viewer's selected cue on the viewer's turn and from the last reported
 * opponent cue otherwise. It is shown at turn start, hidden at turn end, and hidden while the cue
 * ball is dragged until the drag ends.
 */
namespace Bill.Ui
{
    using Bill.Game;
    using Framework;
    using UnityEngine;
    
    public class WndCue : Window
    {
		/// <summary>
		/// Game units the cue moves back per unit of tension.
		/// </summary>
		const float APLITUDE = 100;
		/// <summary>
		/// Offset of the cue sprite along its axis at zero tension.
		/// </summary>
		const float x0 = -15;

        IGuiTransform Cue, Cueshadow;

        GamePropertyCue oppCue;
		bool isTurnOnViewer;
		/// <summary>
		/// Last tension, horizontal spin and vertical spin; layout is always rebuilt from all
		/// three, so each must be kept current.
		/// </summary>
		float pos1d, crossShift, shadowShift;

        public WndCue(uint _z) : base(0, _z) 
        { 
            Cue = trnsfrm.FindGui("_Cue");
            Cueshadow = trnsfrm.FindGui("_Shadow");
            
            Cueshadow.guiTexture.sizes = MyVector2.set(367, 8.6f, CoordSpace.CS_GAME);
            
            // oppCue may still be null here, in which case applyCue leaves the previous texture in
            // place.
            FW.addCmdListener<CmdNTurnBegins>((CmdNTurnBegins _c)=>{ trnsfrm.active = true;
                isTurnOnViewer = _c.getIsTurnOnViewer();
                applyCue( _c.getIsTurnOnViewer() ? GameProps.getSelected<GamePropertyCue>() : oppCue ); });

            FW.addCmdListener<CmdPropertySelected>((CmdPropertySelected _cmd)=>
			{ 
				// Reacts only on the viewer's own turn and only to a real change of cue, ignoring
				// reselection of the same property.
				if(isTurnOnViewer && _cmd.getCurrent() is GamePropertyCue && _cmd.getCurrent() != _cmd.getPrevios())
				{
					applyCue(_cmd.getCurrent() as GamePropertyCue);
				}
			});

            FW.addCmdListener<CmdOppCueChanged>((CmdOppCueChanged _cmd)=>
            { 
				// Stored even on the viewer's turn so the next opponent turn can apply it.
				oppCue = _cmd.getCue();
				if(!isTurnOnViewer)
				{
					applyCue(oppCue);
				}

			});
            
            FW.addCmdListener<CmdNTurnEnds>((CmdNTurnEnds _cmd)=>{ trnsfrm.active = false; });
			FW.addCmdListener<CmdNBitokDraged>((CmdNBitokDraged _cmd)=>{ trnsfrm.active = _cmd.getIsDragEnded(); });
			
			FW.addCmdListener<CmdCueAttachBall>(onCmdCueAttachBall);
			FW.addCmdListener<CmdNSpinChanged>(onCmdNSpinChanged);
			FW.addCmdListener<CmdCueAngleChanged>(onCmdCueAngleChanged);
			FW.addCmdListener<CmdCueTensionChanged>(onCmdCueTensionChanged);

            // First layout uses all-zero state: the cue sits at (-15, 0) and the shadow 4.4 units
            // away on both axes.
            updateCueVisState();
        }

		void onCmdCueAttachBall(CmdCueAttachBall cmd)
		{
			trnsfrm.position = MyVector2.set(cmd.getBallPosX(), cmd.getBallPosY(), CoordSpace.CS_GAME);
		}

		void onCmdCueTensionChanged(CmdCueTensionChanged cmd){
			pos1d = cmd.getTensionVal();
			updateCueVisState();
		}

		void onCmdNSpinChanged(CmdNSpinChanged _cmd){
			crossShift = _cmd.getX();
			shadowShift = _cmd.getY();
			updateCueVisState();
		}
  
		void onCmdCueAngleChanged(CmdCueAngleChanged _cmd){
			trnsfrm.angleDeg = _cmd.getAngleRad();
			updateCueVisState();
		}
		void updateCueVisState()
		{
			// Shadow offset shrinks as vertical spin grows: shadowShift 0 gives 4.4, shadowShift 1
			// gives 0.4.
			float val = 4 * (1.1f - shadowShift);
			// Example: tension 0.5 and crossShift 0.3 give x = -15 - 100*0.5 = -65 and y = 3.
			Cue.localPosition = MyVector2.set(x0 + APLITUDE*(-pos1d), 10 * crossShift, CoordSpace.CS_GAME);
			
			Cueshadow.localPosition = Cue.localPosition;
			// Must follow the copy above, since the offset is subtracted from the position that
			// copy produced, converted to viewport space.
			Cueshadow.position -= MyVector2.set(val, val, CoordSpace.CS_GAME).convert(CoordSpace.CS_VIEWPORT);
		}

		void applyCue(GamePropertyCue _cue)
		{
			if(_cue != null)
			{
				Cue.guiTexture.texture = _cue.getTexShop();
				// Width matches the shadow; height is 19, or 32.3 for the cue with id 7.
				Cue.guiTexture.sizes = MyVector2.set(367, 19 * ((_cue.getID() == 7)? 1.7f : 1), CoordSpace.CS_GAME);
			}
		}
    }

}
