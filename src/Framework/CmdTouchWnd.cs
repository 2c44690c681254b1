/*
 * Wraps a touch for window handling by reusing one of two shared instances: a touch in the begin
 * state gets the CmdTouchWndBegins instance, and any other touch gets the plain CmdTouchWnd. The
 * zone and zone2 backing fields are static, so both instances share them, and they are cleared
 * only when a touch begins.
 */
using UnityEngine;

namespace Framework
{
	public class CmdTouchWnd
	{
		public							CmdTouchWnd() {}

		private CmdNTouch				tch;
		public ITouchZone				zone2 {get {return m_zone2;} set {m_zone2 = value;}}
		public ITouchZone				zone {get {return m_zone;} set {m_zone = value;}}
		/// <summary>
		/// zone is null after a touch begins, so zone must be set before zoneID is read.
		/// </summary>
		public object					zoneID {get {return zone.id;}}
		static ITouchZone				m_zone;
		static ITouchZone				m_zone2;

		static	private					CmdTouchWnd	singl;
		static	private					CmdTouchWndBegins	singlBeg;

		 public CmdNTouch				getTouch()	{	return	tch;	}

		public static CmdTouchWnd init(CmdNTouch _tch)
		{
			CmdTouchWnd		ret;

			if(_tch.getTouchState()==TOUCH_STATE.TOUCH_BEGINS)
			{
				ret = singlBeg ?? ( singlBeg = new CmdTouchWndBegins() );
				// Clears the zones so a new gesture does not carry over the zones of the previous
				// one.
				ret.zone		= null;
				ret.zone2		= null;
			}
			else
			{
				ret = singl ?? ( singl = new CmdTouchWnd() );
			}

			ret.tch		= _tch;			return ret;
		}
	}

	public class CmdTouchWndBegins : CmdTouchWnd
	{
		public	CmdTouchWndBegins()	: base() {}
	}
}
