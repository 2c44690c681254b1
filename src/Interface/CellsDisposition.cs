/*
 * Maps an item index to a grid offset of width-by-height cells, filling along y when row is 0 and
 * along x otherwise.
 */
using UnityEngine;
using Shared;
using Framework;

using Anima = GuiView;

namespace Interface
{
	public class CellsDisposition : IDisposition
	{
		private int row;
		private int column;
		private float height;
		private float width;

		public CellsDisposition (int _row, int _column, float _width, float _height)
		{
			row = _row;
			column = _column;
			width = _width;
			height = _height;
		}

		public Vector3 calcItemPos (int _i)
		{
			Vector3 _pos = new Vector3 ();
			int _n;
			int _m;
			if (row == 0) {
				// With row 0, column counts items per vertical line: column 3 and index 7 give
				// (2·width, height).
				_n = (int)Mathf.Floor (_i / column); 
				_m = _i - _n * column;
				_pos.x = _n * width;
				_pos.y = _m * height;
			} else {
				_m = (int)Mathf.Floor (_i / row); 
				_n = _i - _m * row;
				_pos.x = _n * width;
				_pos.y = _m * height;
			}
			return _pos;
		}
	}
}
