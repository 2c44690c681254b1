/*
 * A reusable scrolling list of LeadItemWnd rows (20 unique, 6 visible), driven by ListToucher.
 * modifyTouchEnd snaps a released position to whole rows. setPos damps scrolling past either end
 * with an arctangent and tells the owner whether the viewer's card should show separately.
 */
using UnityEngine;
using Framework;
using Bill.Game.Tour;


namespace Game
{
	public class LeadListWnd : WndListREUSE, IListPosModifier
	{
		/// <summary>
		/// Arctangent scale: overscrolling by d moves the list by atan(d·π)/π, which stays below
		/// half a row.
		/// </summary>
		private const float aten = Mathf.PI;

		public delegate void VwrOnRight(bool _b, float _pos);
	



		private ILeadInfo			leadInfo;
		private VwrOnRight			callVwrOnRight;


		public LeadListWnd(VwrOnRight _callVwrOnRight)
		{
			callVwrOnRight = _callVwrOnRight;

			trnsfrm.localPosition = new MyVector2(0, 0.5f, CoordSpace.CS_VIEWPORT);
			init(new MyVector2(0.2f, 0, CoordSpace.CS_VIEWPORT), nUniqueItems, nVisItems, "Item");
			new ListToucher(this, parent.addTouchZoneEverywhere(false), 0.5f, 1.2f, 1.5f);

			setPos(0f);
		}


		protected virtual int nUniqueItems {get {return 20;}}
		protected virtual int nVisItems {get {return 6;}}
	

		public void setTopInfo(ILeadInfo _leadInfo)
		{
			leadInfo = _leadInfo;
			
			forEachItem(onSetLeadInfoItem);
		}


		private void onSetLeadInfoItem(IWndTransform _item)
		{
			((LeadItemWnd)_item.window).setLeadInfo(leadInfo);
		}


		public void redraw()
		{
			forEachItem(onRedrawItem);
		}


		private void onRedrawItem(IWndTransform _item)
		{
			((IRedrawableListItem)_item.window).onRedraw();
		}

	
		public override IWindow createChild(string childName, int childIndex0based)
		{
			return new LeadItemWnd();
		}
		
		public float modifyTouchEnd(float _fPos, int _nDir)	// _nDir : -1 up, 0 static, 1 down
		{
			if (null == leadInfo)
				return _fPos;

			bool aroundVwr = leadInfo.getVwrPosIndex1Based() <= nUniqueItems;
		
			// The last start row is 14 (20-6) when the viewer ranks within the 20 rows, else 15.
			// fPos2Based is the next row, capped one higher.
			float fPos1Based = Mathf.Min(Mathf.Max(0f, Mathf.Floor(_fPos)), nUniqueItems - nVisItems + ((aroundVwr) ? 0 : 1));
			float fPos2Based = Mathf.Min(Mathf.Floor(fPos1Based) + 1, nUniqueItems - nVisItems + 1 + ((aroundVwr) ? 0 : 1));

			Debug.Log("_fPos1 " + fPos1Based + " _fPos2 " + fPos2Based);
		
			// At rest it snaps to the nearer row. Moving up (-1) takes the next row and moving
			// down takes the floor.
			if (0 == _nDir)
			{
				if (Mathf.Abs(_fPos - fPos1Based) < Mathf.Abs(_fPos - fPos2Based))
					return fPos1Based;
				return fPos2Based;
			}

			if (-1 == _nDir)
			{
				return fPos2Based;
			}

			return fPos1Based;
		}

		
		public override void setPos(float _fPos)
		{
			if (null == leadInfo)
				return;

			if (_fPos < 0)
				_fPos = aten == 0 ? _fPos : Mathf.Atan(_fPos * aten) / aten;

			long posY1Based = leadInfo.getVwrPosIndex1Based();
			bool aroundVwr = posY1Based <= nUniqueItems;
			// Matches modifyTouchEnd's bounds in setPos's terms: 15 when the viewer is in the
			// list, else 16.
			int maxPosY1Based = nUniqueItems - nVisItems + 1 + ((aroundVwr) ? 0 : 1);
			if (_fPos > maxPosY1Based)
				_fPos = maxPosY1Based + Mathf.Atan((_fPos - maxPosY1Based) * aten) / aten;

			base.setPos(_fPos);
			
			// True when the viewer's rank is past the last visible row or outside the list: at
			// position 0 the rows reach 0+5, so rank 8 gives true.
			callVwrOnRight(_fPos+nVisItems-1 < posY1Based || !aroundVwr, _fPos);
		}
	}
}
