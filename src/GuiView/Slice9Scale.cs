/*
 * Handles nine-piece backgrounds named from a prefix plus _l/_c/_r and _t/_c/_d: setColorBack
 * tints them and placeItemBack lays them out in a rectangle. Corners keep their texture size times
 * the ratio and sit at the four corners, edge strips stretch between corners, and the centre fills
 * the inner gap, all written through Slice7Scale.setSizes.
 */
using UnityEngine;
using Framework;

namespace GuiView
{
	/// <summary> Изменение размеров 9-разрезного объекта </summary>
	public class Slice9Scale
	{
		public Slice9Scale ()
		{
		}

		/// <summary>
		/// Applies one colour to all nine pieces, so the frame tints as a whole.
		/// </summary>
		public static void setColorBack (IGuiTransform trnsfrm, Color _col, string _name)
		{
			IGuiTransform _itemBack = trnsfrm.FindGui (_name + "_l_t");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_l_d");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_l_c");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_r_t");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_r_d");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_r_c");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_c_t");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_c_c");
			_itemBack.guiTexture.color = _col;

			_itemBack = trnsfrm.FindGui (_name + "_c_d");
			_itemBack.guiTexture.color = _col;
		}

		public static void placeItemBack (IGuiTransform trnsfrm, ref Rect _back, float _ratio, string _name)
		{
			// Pieces are placed in an order that lets later ones use earlier rects: top corners,
			// top strip, bottom corners, bottom strip, sides, then centre.
			IGuiTexture _texture = trnsfrm.FindGui (_name + "_l_t").guiTexture;
			Rect _size = new Rect (); 
			_size.width =  _texture.sizes.x * _ratio;
			_size.height =  _texture.sizes.y * _ratio;
			_size.x = _back.x;
			// The _l_t corner sits on the high-y edge, at back.y + back.height minus its own
			// height.
			_size.y = _back.y + _back.height - _size.height;
			Slice7Scale.setSizes (_texture, ref _size);

			_texture = trnsfrm.FindGui (_name + "_r_t").guiTexture;
			Rect _sizer = new Rect (); 
			_sizer.width =  _texture.sizes.x * _ratio;
			_sizer.height =  _texture.sizes.y * _ratio;
			_sizer.x = _back.x + _back.width - _sizer.width;
			_sizer.y = _back.y + _back.height - _sizer.height;
			Slice7Scale.setSizes (_texture, ref _sizer);

			_texture = trnsfrm.FindGui (_name + "_c_t").guiTexture;
			Rect _sizec = new Rect (); 
			// The strip width is the gap between the top corners: a back 300 wide with 40-wide
			// corners at ratio 1 gives 220, starting at back.x + 40.
			_sizec.width = _sizer.x - _size.x - _size.width;
			_sizec.height =  _texture.sizes.y * _ratio;
			_sizec.x = _back.x + _size.width;
			_sizec.y = _back.y + _back.height - _sizec.height;
			Slice7Scale.setSizes (_texture, ref _sizec);

			_texture = trnsfrm.FindGui (_name + "_l_d").guiTexture;
			Rect _size1 = new Rect (); 
			_size1.width =  _texture.sizes.x * _ratio;
			_size1.height =  _texture.sizes.y * _ratio;
			_size1.x = _back.x;
			_size1.y = _back.y;
			Slice7Scale.setSizes (_texture, ref _size1);

			_texture = trnsfrm.FindGui (_name + "_r_d").guiTexture;
			Rect _sizer1 = new Rect (); 
			_sizer1.width =  _texture.sizes.x * _ratio;
			_sizer1.height =  _texture.sizes.y * _ratio;
			_sizer1.x = _back.x + _back.width - _sizer.width;
			_sizer1.y = _back.y;
			Slice7Scale.setSizes (_texture, ref _sizer1);

			_texture = trnsfrm.FindGui (_name + "_c_d").guiTexture;
			Rect _sizec1 = new Rect (); 
			_sizec1.width = _sizer.x - _size.x - _size.width;
			_sizec1.height =  _texture.sizes.y * _ratio;
			_sizec1.x = _back.x + _size.width;
			_sizec1.y = _back.y;
			Slice7Scale.setSizes (_texture, ref _sizec1);

			_texture = trnsfrm.FindGui (_name + "_l_c").guiTexture;
			Rect _size2 = new Rect (); 
			_size2.width =  _texture.sizes.x * _ratio;
			// The side height is the gap between the lower and upper left corners: a back 200 high
			// with 40-high corners gives 120.
			_size2.height =  _size.y - _size1.y - _size1.height;
			_size2.x = _back.x;
			_size2.y = _back.y + _size1.height;
			Slice7Scale.setSizes (_texture, ref _size2);

			_texture = trnsfrm.FindGui (_name + "_r_c").guiTexture;
			Rect _sizer2 = new Rect (); 
			_sizer2.width =  _texture.sizes.x * _ratio;
			_sizer2.height =  _sizer.y - _sizer1.y - _sizer1.height;
			_sizer2.x = _back.x + _back.width - _sizer2.width;
			_sizer2.y = _back.y + _sizer1.height;
			Slice7Scale.setSizes (_texture, ref _sizer2);

			_texture = trnsfrm.FindGui (_name + "_c_c").guiTexture;
			Rect _sizec2 = new Rect ();
			// The centre takes the gap between the sides and the left side's height, so it meets
			// every strip.
			_sizec2.width = _sizer2.x - _size2.x - _size2.width;
			_sizec2.height =  _size2.height;
			_sizec2.x = _back.x + _size2.width;
			_sizec2.y = _size2.y;
			Slice7Scale.setSizes (_texture, ref _sizec2);
		}
	}
}
