using Framework;
using UnityEngine;
using System.Collections;
using Shared;

namespace GuiView
{
	
	public class PointsPocket
	{
		
		private IWndTransform   pWnd;
		private Hashtable		dots = new Hashtable();
		
		public PointsPocket(IWndTransform _pWnd)
		{
			pWnd = _pWnd;
			
			// The projections are computed once here, so any later camera move is not reflected in
			// the stored positions.
			dots.Add("p1", new MyVector2D(Camera.main.WorldToViewportPoint(new Vector3(BillCamera.gx2wx(68.65f), 0, BillCamera.gy2wz(92.8f)))));
			dots.Add("p2", new MyVector2D(Camera.main.WorldToViewportPoint(new Vector3(BillCamera.gx2wx(380.35f), 0, BillCamera.gy2wz(79.7f)))));
			dots.Add("p3", new MyVector2D(Camera.main.WorldToViewportPoint(new Vector3(BillCamera.gx2wx(692.25f), 0, BillCamera.gy2wz(92.8f)))));
			
			dots.Add("p4", new MyVector2D(Camera.main.WorldToViewportPoint(new Vector3(BillCamera.gx2wx(691.95f), 0, BillCamera.gy2wz(404.45f)))));
			dots.Add("p5", new MyVector2D(Camera.main.WorldToViewportPoint(new Vector3(BillCamera.gx2wx(380.1f), 0, BillCamera.gy2wz(420.5f)))));
			dots.Add("p6", new MyVector2D(Camera.main.WorldToViewportPoint(new Vector3(BillCamera.gx2wx(67.7f), 0, BillCamera.gy2wz(406.5f)))));
		}
		
		public void showPoints(string _text, string _pocketId)
		{
			// _pocketId must be "p1" to "p6". For any other key the Hashtable returns null, the
			// as-cast gives null and reading .x throws.
			new PointsAnim(pWnd, _text, (dots[_pocketId] as MyVector2D).x, (dots[_pocketId] as MyVector2D).y);
		}
	}
}
