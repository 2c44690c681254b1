/*
 * Draws a prediction as framework primitive commands. For each ball it draws dotted segments
 * between its recorded points, with a circle at each point (crossed after a foul), then a fading
 * dotted continuation and a marker where the ball stops. The reach of the help line comes from the
 * room number and cue help level, or from the table rectangle when extra length is on. Dot spacing
 * grows with shot force, and the dots shift along the lines as the aim angle changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Shared;
using Phys;
using Interaction;

namespace View

{
	public class PredictionVisual
	{
		private int rid;
		private int helpCap;
		private bool extraLength;
		private float helpLengthCue = 100;
		private Rect rect = new Rect(  30,50,700,400);
		private float prevAng = 0;
		private float phaseAng = 0;
		
		public PredictionVisual(int _rid){
			rid = _rid;
			// helpCap is still 0 here, so the length starts at the plain room value until
			// setCueHelp is called.
			helpLengthCue = getHelpLength(rid,helpCap);
			rect = new Rect(  30,50,700,400);
		}
		
		public void setCueHelp(int _cueHelp){
			helpCap = _cueHelp;
			helpLengthCue = getHelpLength(rid,helpCap);
		}
		
		public void setExtraLength(bool _extraLength){
			extraLength= _extraLength;
		}
		
		public void hideDots3(){
			FW.dispatchCmd(CmdPrimsClear.init());
		}
		
		public void drawInfo(Dictionary<int,BallInfo> _drawInfo,float _force, float _ang){
			FW.dispatchCmd(CmdPrimDrawingBegin.init());
			
			foreach(KeyValuePair<int,BallInfo> kvp in _drawInfo){
				drawInfo(kvp.Value.ballsPos,kvp.Value.ballPredict,kvp.Value.ballStop,_force, _ang  );
			}
			
			FW.dispatchCmd(CmdPrimDrawingEnd.init());
		}
		
		private void drawInfo(List<BallPos> _arr,MyVector2D _vp,BallStop _ballStop ,float _force, float _ang){
			
			int count =  _arr.Count;
			for (int i = 1 ; i < count ; i++ )  
			{			
				drawDottedLine(_arr[i-1].pos.x,_arr[i-1].pos.y,_arr[i].pos.x,_arr[i].pos.y,_force, _ang);
				if(_arr[i].foul){
					FW.dispatchCmd(CmdPrimDraw.init(PrimType.CIRCLE_CROSSED,_arr[i].pos.x,_arr[i].pos.y));
				}else{
					FW.dispatchCmd(CmdPrimDraw.init(PrimType.CIRCLE,_arr[i].pos.x,_arr[i].pos.y));
				}
			}
			
			if(_vp != null && count >  0){
				// With extraLength the continuation runs to the edge of rect. Otherwise it is
				// passed through clampEquals against helpLengthCue.
				MyVector2D v2 = extraLength ?  toRect(_arr[count-1].pos,_vp) : _vp.minus(_arr[count - 1].pos).clampEquals(helpLengthCue);
				
				drawDottedLine(_arr[count-1].pos.x,_arr[count-1].pos.y,_arr[count-1].pos.x + v2.x,_arr[count-1].pos.y+v2.y,_force, _ang, true);
			}
			
			if(_ballStop != null){
				// Without extra length the stop marker shows only below twice the help length and
				// fades linearly above the help length. For example, help length 100 and stopDist
				// 150 give opacity 0.5.
				if(_ballStop.stopDist < 2 * helpLengthCue || extraLength){
					
						float opacity = 1 ;
						if(_ballStop.stopDist > helpLengthCue && !extraLength) {
							
							opacity = 1 - (_ballStop.stopDist-helpLengthCue)/ helpLengthCue;
						}
						
						FW.dispatchCmd(CmdPrimDraw.init(PrimType.CIRCLE_PREDICT,_ballStop.stopPos.x,_ballStop.stopPos.y,opacity));
				}
			}
		}
		
		private void drawDottedLine(float _x1,float _y1,float _x2,float _y2,float _force, float _ang, bool _last = false){
			// Force 0 gives a dot spacing of 10 and force 1700 gives 20. d counts the dots, so a
			// 50-long segment at force 0 gets 5.
			float speed = (_force+1700)/1700 * 10;
			// prevAng is updated on every call, so within one drawing only the first line sees the
			// angle change; later lines add nothing to phaseAng.
			float dAng = Mathf.Abs(prevAng - _ang);
			prevAng = _ang;
			phaseAng += dAng;
			float phase =  phaseAng - (int)phaseAng;
			
			float d =  Mathf.Sqrt((_x2-_x1)*(_x2-_x1)+(_y2-_y1)*(_y2-_y1))/speed ;
			for (float i = 0 ; i < d-phase; i++ ) 
			{
				float x = _x1 + (_x2 - _x1) / d * (i + phase );
				float y = _y1 + (_y2 - _y1) / d * (i + phase);
				
				float opacity  = 1;
				if(_last) {
					opacity =  1 - i / d ;
				}
				
				FW.dispatchCmd(CmdPrimDraw.init(PrimType.DOT,x,y,opacity));
			}
		}
		
		private MyVector2D toRect(MyVector2D _vs,MyVector2D _ve){
			
			// Finds the smallest positive factor that carries the vs→ve direction to an edge of
			// rect. For example, from (100,100) toward (110,100) the right edge x=730 gives 63, so
			// the result is (630,0). Division by zero yields infinity or NaN, which neither test
			// accepts.
			float lambda = 10000;
			float tmp;
			
			tmp = (rect.xMax - _vs.x)/(_ve.x - _vs.x);
			if(tmp > 0 && tmp < lambda){
				lambda = tmp;
			}
			
			tmp = (rect.xMin - _vs.x)/(_ve.x - _vs.x);
			if(tmp > 0 && tmp < lambda){
				lambda = tmp;
			}
			
			tmp =(rect.yMin - _vs.y)/(_ve.y - _vs.y);
			if(tmp > 0 && tmp < lambda){
				lambda = tmp;
			}
			
			tmp =(rect.yMax - _vs.y)/(_ve.y - _vs.y);
			if(tmp > 0 && tmp < lambda){
				lambda = tmp;
			}
			
			return _ve.minus(_vs).multEquals(lambda);
		}
		
		private float getHelpLength(int _rid,int _helpCap){
			// For example, room 3 with help level 5 gives 90 × 1.5 = 135; room numbers outside 1
			// to 14 use 50.
			return getRoomLen(_rid) * (_helpCap/10f+1);
		}
		private float getRoomLen(int _rid){
			if(_rid == 1) return 130;
			if(_rid == 2) return 110;
			if(_rid == 3) return 90;
			if(_rid == 4) return 80;
			if(_rid == 5) return 70;
			if(_rid == 6) return 60;
			if(_rid == 7) return 55;
			if(_rid == 8) return 50;
			if(_rid == 9) return 45;
			if(_rid == 10) return 40;
			if(_rid == 11) return 39;
			if(_rid == 12) return 36;
			if(_rid == 13) return 33;
			if(_rid == 14) return 30;
			return 50;
		}
	}
}
