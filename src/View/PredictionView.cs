/*
 * Runs the aiming prediction while the player adjusts the cue. A start event sets the prediction
 * mode and, when isStart is set, begins recording. Every later cue change that is not a drag
 * re-simulates ball 0, draws the recorded paths and calls rules.rollBack. This continues until the
 * shot event stops recording and clears the drawing.
 */
using System.Collections.Generic;
using Rules;
using Interaction;
using Phys;
using GuiView;
using Shared;
using Framework;

namespace View

{
	public class PredictionView
	{
		private PhysWorld world;
		private IGameRules rules;
		private IController c;
		
		private PredictInfo pInfo;
		private PredictionVisual pVisual;
		
		/// <summary>
		/// Set only by a start event with isStart and cleared by a shot, so cue changes outside
		/// that window draw nothing.
		/// </summary>
		private bool predictActive = false;
		
		private string predictionType = "normal";
		private bool timeHelp = false;
		
		public PredictionView(PhysWorld _world,IGameRules _rules,IController _c,int _rid){
			world = _world;
			rules = _rules;
			c = _c;
			c.addEventListener<EventCtrlCueChangeParams>(onCtrlCueChangeParams, 0);
			c.addEventListener<EventCtrlStartPredict>(onStartPredict, 0);
			c.addEventListener<EventCtrlShoot>(onShoot, 0);
			pInfo = new PredictInfo(world,_rules);
			pVisual = new PredictionVisual(_rid);
			predictActive = false;
		}
		
		public void setCueHelp(int _cueHelp){
			pVisual.setCueHelp(_cueHelp);
		}
		
		public void destroy(){
			pVisual.hideDots3();
			c.removeEventListener<EventCtrlCueChangeParams>(onCtrlCueChangeParams);
			c.removeEventListener<EventCtrlStartPredict>(onStartPredict);
			c.removeEventListener<EventCtrlShoot>(onShoot);
			c = null;
			pInfo.destroy();
			pInfo = null;
			pVisual = null;
		}
		
		private void onStartPredict(EventCtrlStartPredict _ev){
			timeHelp = _ev.timeHelp;
			
			if(_ev.superHelp){
				predictionType = "bounceSuper";
			}else{
				predictionType = "normal";
			}
			
			
			pVisual.setExtraLength(_ev.isLargeHelp);
			if(_ev.isStart){
				pInfo.activate(true);
				predictActive = true;
			}
		}
		
		private void onShoot(EventCtrlShoot _ev){
			pInfo.activate(false);
			predictActive = false;
			pVisual.hideDots3();
		}
		
		private void onCtrlCueChangeParams(EventCtrlCueChangeParams _ev){
			if(!predictActive)return;
			
			if(_ev.dragged){
				pVisual.hideDots3();
			}else{
				// The steps run in order: clear the record, simulate, read and draw, then roll
				// back. The result is read straight after world.predict, so the events it records
				// must arrive before that call returns. The spin offset is scaled by 2.2 before it
				// reaches the world.
				pInfo.startPredict(0);
				
				
				world.predict(0,_ev.angle,_ev.force,new MyVector2D(_ev.dx*2.2f,_ev.dy*2.2f),predictionType,timeHelp);
				
				Dictionary<int,BallInfo> resInfo = pInfo.endPredict();
				
				pVisual.drawInfo(resInfo,_ev.force, _ev.angle);
				
				rules.rollBack();
				
			}
			
		}
		
	}
}
