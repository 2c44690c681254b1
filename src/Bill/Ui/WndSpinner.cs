/*
 * Implements the large spin selector. Touches in a round zone of radius RadiusMaxScr around the
 * screen centre send CmdNSpinChangeReq with the touch offset from the knob's last screen position,
 * normalised by that radius. CmdNSpinChanged moves the knob, resizes the circle and updates the
 * knob's screen position for the next touch. The static bSpinModeON attaches or detaches the
 * window and notifies onWhiteSphereTouched. Spin mode is switched off at turn begin and end and on
 * any touch begin in the everywhere zone.
 */
using Framework;
using UnityEngine;

namespace Bill.Ui
{
	public class WndSpinner :
		Window
	{
		private static WndSpinner singleton;

		public WndSpinner(uint _z) :
			base(1, _z)
		{
			singleton = this;
			trnsfrm.position = MyVector2.set(380.75f, 250.3f, CoordSpace.CS_GAME);
			knob = trnsfrm.FindGui("spin_knob");
			circ = trnsfrm.FindGui("spin_circ");
			circMax = trnsfrm.FindGui("spin_circ_max");

			addTouchZoneRound(Screen.width * 0.5f, Screen.height * 0.5f, RadiusMaxScr).
				addTouchListener<CmdTouchWnd>(onRandAccCircleTouch);

			addTouchZoneEverywhere(false).
				addTouchListener<CmdTouchWndBegins>(_c =>{
					bSpinModeON = false;
				});

			FW.addCmdListener<CmdNSpinChanged>(onCmdNSpinChanged);
			FW.addCmdListener<Bill.Game.CmdNTurnBegins>(_cmd =>{
				bSpinModeON = false;
			});
			FW.addCmdListener<Bill.Game.CmdNTurnEnds>(_cmd =>{
				bSpinModeON = false;
			});
			circMax.guiTexture.sizes *= Util.scaleY;
			knob.guiTexture.sizes *= Util.scaleY;
		}

		private float RadiusMaxScr{
			get{
				return 225f * Util.scaleY;
			}
		}

		IGuiTransform knob = null;
		IGuiTransform circ = null;
		IGuiTransform circMax = null;

		public static System.Action<bool> onWhiteSphereTouched = null;
		private static bool _bSpinModeON = false;
		public static bool bSpinModeON{
			get{
				return _bSpinModeON;
			}
			set{
				_bSpinModeON = value;
				if (null != onWhiteSphereTouched){
					onWhiteSphereTouched(value);
				}
				// The setter dereferences singleton, so it needs a WndSpinner to have been
				// constructed first.
				singleton.trnsfrm.hasParent = value;
			}
		}

		private float radiusPrev = 0;
		private float knobXScrActual = 0, knobYScrActual = 0;
		private void onRandAccCircleTouch(CmdTouchWnd cmd)
		{
			// The deltas are relative to the knob, not the centre, with y inverted; e.g.
			// RadiusMaxScr 225 with the knob at (500, 300) and a touch at (545, 255) gives (0.2,
			// 0.2).
			FW.dispatchCmd(CmdNSpinChangeReq.init((cmd.getTouch().getTouchScreen().x - knobXScrActual) / RadiusMaxScr,
				-(cmd.getTouch().getTouchScreen().y - knobYScrActual) / RadiusMaxScr,
				TOUCH_STATE.TOUCH_ENDS == cmd.getTouch().getTouchState()));
		}

		private void onBallTouch(CmdTouchWnd cmd)
		{
			bSpinModeON = !bSpinModeON;
		}

		private void onCmdNSpinChanged(CmdNSpinChanged cmd)
		{
			knob.localPosition = MyVector2.set(cmd.getX() * RadiusMaxScr, -cmd.getY() * RadiusMaxScr, CoordSpace.CS_SCREEN);
			// The circle is resized only when the radius changes; its diameter is
			// 460·radius·scaleY px, so 0.5 gives 230 px at scaleY 1.
			if (radiusPrev != cmd.getRadius()){
				radiusPrev = cmd.getRadius();
				circ.guiTexture.sizes = MyVector2.set(460f * cmd.getRadius(), 460f * cmd.getRadius(), CoordSpace.CS_SCREEN) * Util.scaleY;
			}
			// The knob's screen position is rebuilt from circMax's viewport position and becomes
			// the origin for the next touch delta.
			knobXScrActual = circMax.position.x * Screen.width + cmd.getX() * RadiusMaxScr;
			knobYScrActual = circMax.position.y * Screen.height - cmd.getY() * RadiusMaxScr;

		}
	}
}

namespace Bill.Ui
{
	/// <summary>
	/// Spin change request whose deltas are in units of RadiusMaxScr, plus a flag marking the final
	/// touch; init fills the shared instance or a new one.
	/// </summary>
	public class CmdNSpinChangeReq: CmdSingleton<CmdNSpinChangeReq>{
		private float dx, dy;
		private bool bTouchEnd;
		public CmdNSpinChangeReq(){
		}
		public float getDeltaX(){return dx;}
		public float getDeltaY(){return dy;}
		public bool isTouchEnd(){return bTouchEnd;}
		public static CmdNSpinChangeReq init(float _dx, float _dy, bool _bTouchEnd){
			var ret = get() ?? new CmdNSpinChangeReq();
			ret.dx = _dx;
			ret.dy = _dy;
			ret.bTouchEnd = _bTouchEnd;
			return ret;
		}
	}
	/// <summary>
	/// Resulting spin state, where x and y are in units of the maximum radius and radius drives the
	/// circle sizes in both spin windows.
	/// </summary>
	public class CmdNSpinChanged : CmdSingleton<CmdNSpinChanged>
	{
		private float x, y, radius;
		public CmdNSpinChanged()
		{
		}
		public float getX(){return x;}
		public float getY(){return y;}
		public float getRadius(){return radius;}
		public static CmdNSpinChanged init(float _x, float _y, float _radius){
			var ret = get() ?? new CmdNSpinChanged();
			ret.x = _x;
			ret.y = _y;
			ret.radius = _radius;
			return ret;
		}
	}
}
