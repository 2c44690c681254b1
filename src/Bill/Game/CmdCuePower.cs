/*
 * Defines the small command objects that carry cue aiming, cue tension and shot requests between
 * game code and windows such as WndCue. Every class follows one pattern: a static init takes the
 * payload, reuses the object returned by the inherited get() when it is not null or otherwise
 * constructs a new one, overwrites the fields and returns that object for dispatch. Because fields
 * are overwritten in place, a caller that keeps an earlier result sees the new values whenever
 * get() hands back the same object.
 */
namespace Bill.Game
{
    using Framework;
    using UnityEngine;

    /// <summary>
    /// Request carrying a change of cue angle in radians, relative to the current aim.
    /// </summary>
    public class CmdCueDeltaAngleReq : CmdSingleton< CmdCueDeltaAngleReq >
    {
        private float deltaAngleRad;
        public CmdCueDeltaAngleReq()
        {
        }
        public float getDeltaAngleRad()
        {
           return deltaAngleRad;
        }
        public static CmdCueDeltaAngleReq init(float _deltaAngleRad)
        {
            // The null-coalescing fallback means init never returns null; without it the first
            // call would have no object to fill.
            CmdCueDeltaAngleReq rm = get() ?? new CmdCueDeltaAngleReq();
            
            rm.deltaAngleRad = _deltaAngleRad;
            
            return rm;
        }
    }
    
    /// <summary>
    /// Request to set the cue angle outright, paired with the touch state that produced it so a
    /// handler can tell the stages of a drag apart.
    /// </summary>
    public class CmdCueAngleSetReq : CmdSingleton<CmdCueAngleSetReq>
    {
        private float angleRad;
        private TOUCH_STATE tchState;
        
        public CmdCueAngleSetReq()
        {
        }
        
        public float getAngleRad()
        {
           return angleRad;
        }
        
        public TOUCH_STATE getTouchState()
        {
            return tchState;
        }

        public static CmdCueAngleSetReq init(float _angleRad, TOUCH_STATE _tchState)
        {
            CmdCueAngleSetReq rm = get() ?? new CmdCueAngleSetReq();
            
            rm.angleRad = _angleRad;
            rm.tchState = _tchState;
            
            return rm;
        }
    }
    
    /// <summary>
    /// Carries a ball position; WndCue reads it as a CS_GAME coordinate and moves its whole
    /// transform there, so the cue pivots around that point.
    /// </summary>
    public class CmdCueAttachBall : CmdSingleton<CmdCueAttachBall>
    {
		float x, y;

        public CmdCueAttachBall(){}
        
        public float getBallPosX(){ return x; }
        public float getBallPosY(){ return y; }

        public static CmdCueAttachBall init(float _x, float _y)
        {
            CmdCueAttachBall rm = get() ?? new CmdCueAttachBall();
            
            rm.x = _x;
            rm.y = _y;
            
            return rm;
        }
    }
    
    /// <summary>
    /// Notification of the current cue angle; WndCue assigns the value straight to its transform's
    /// angleDeg.
    /// </summary>
    public class CmdCueAngleChanged : CmdSingleton<CmdCueAngleChanged>
    {
        private float angleRad;
        public CmdCueAngleChanged()
        {
        }
        public float getAngleRad()
        {
           return angleRad;
        }
        public static CmdCueAngleChanged init(float _angleRad)
        {
            CmdCueAngleChanged rm = get() ?? new CmdCueAngleChanged();
            
            rm.angleRad = _angleRad;
            
            return rm;
        }
    }
    
    /// <summary>
    /// Request to set cue tension to an absolute value.
    /// </summary>
    public class CmdNCueTensionSetReq : CmdSingleton<CmdNCueTensionSetReq>
    {
        private float tensionVal;
        
        public CmdNCueTensionSetReq()
        {
        }
        
        public float getTensionVal()
        {
           return tensionVal;
        }
        
        public static CmdNCueTensionSetReq init(float _tensionVal)
        {
            CmdNCueTensionSetReq rm = get() ?? new CmdNCueTensionSetReq();
            
            rm.tensionVal = _tensionVal;
            
            return rm;
        }
        
    }
    
    /// <summary>
    /// Notification of the applied tension; WndCue pulls the cue sprite back by 100 game units per
    /// unit of this value.
    /// </summary>
    public class CmdCueTensionChanged : CmdSingleton<CmdCueTensionChanged>
    {
        private float tensionVal;
        
        public CmdCueTensionChanged()
        {
        }
        
        public float getTensionVal()
        {
           return tensionVal;
        }
        
        public static CmdCueTensionChanged init(float _tensionVal)
        {
            CmdCueTensionChanged rm = get() ?? new CmdCueTensionChanged();
            
            rm.tensionVal = _tensionVal;
            
            return rm;
        }
    }


	/// <summary>
	/// Shot request with no payload; init only supplies the reused or new object.
	/// </summary>
	public class CmdNCueHitRq : CmdSingleton<CmdNCueHitRq>
	{
		public 	CmdNCueHitRq()
		{
		}

		public static CmdNCueHitRq init()
		{
			CmdNCueHitRq rm = get() ?? new CmdNCueHitRq();
					
			return rm;
		}
	}

}
