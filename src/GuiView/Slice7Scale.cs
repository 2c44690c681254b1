/*
 * Fits a seven-piece background into a rectangle: one strip spans the whole high-y edge, two
 * corners sit at the low-y edge, and the sides, the low-y strip and the centre fill the gaps. A
 * single scale factor, taken from the strip's width, sizes every fixed piece, and setSizes, shared
 * with the other slice layouts, writes each rect to its texture.
 */
using UnityEngine;
using Framework;

namespace GuiView
{
	/// <summary> Изменение размеров 7-разрезного объекта </summary>
	public class Slice7Scale
	{
		public Slice7Scale ()
		{
		}

		public static void setSizes (IGuiTexture _backGuiTex, ref Rect _size)
		{
			// Turns a corner-and-size rect into the texture's size and centre position in screen
			// space; x 10 with width 100 puts the centre at 60.
			_backGuiTex.sizes = MyVector2.set (_size.width, _size.height, CoordSpace.CS_SCREEN);
			_backGuiTex.trnsfrm.localPosition = MyVector2.set (_size.x + _size.width / 2, _size.y + _size.height / 2, CoordSpace.CS_SCREEN);
		}

		/// <summary> Установка геометрических размеров для меток 
		///		непропорциональным масштабированием  </summary>
		public static void placeItemBack (IGuiTransform trnsfrm, ref Rect _back, string _name)
		{
			IGuiTexture _texture = trnsfrm.FindGui (_name + "_c_t").guiTexture;

			// The ratio makes the high-y strip exactly as wide as the back: 400 over a 200-wide
			// texture gives 2, so a 20×20 corner becomes 40×40.
			float _ratio = _back.width / _texture.sizes.x;
			Rect _size = new Rect (); 
			_size.width =  _texture.sizes.x * _ratio;
			_size.height =  _texture.sizes.y * _ratio;
			_size.x = _back.x;
			_size.y = _back.y + _back.height - _size.height;
			setSizes (_texture, ref _size);

			_texture = trnsfrm.FindGui (_name + "_l_d").guiTexture;
			Rect _sizel = new Rect ();
			_sizel.width =  _texture.sizes.x * _ratio;
			_sizel.height =  _texture.sizes.y * _ratio;
			_sizel.x = _back.x;
			_sizel.y = _back.y;
			setSizes (_texture, ref _sizel);

			_texture = trnsfrm.FindGui (_name + "_r_d").guiTexture;
			Rect _sizer = new Rect ();
			_sizer.width =  _texture.sizes.x * _ratio;
			_sizer.height =  _texture.sizes.y * _ratio;
			_sizer.x = _back.x + _back.width - _sizer.width;
			_sizer.y = _back.y;
			setSizes (_texture, ref _sizer);

			_texture = trnsfrm.FindGui (_name + "_c_d").guiTexture;
			Rect _sizec = new Rect (); 
			_sizec.width =  _sizer.x - _sizel.x - _sizel.width;
			_sizec.height =  _texture.sizes.y * _ratio;
			_sizec.x = _back.x + _sizel.width;
			_sizec.y = _back.y;
			setSizes (_texture, ref _sizec);

			_texture = trnsfrm.FindGui (_name + "_l_c").guiTexture;
			Rect _sizel2 = new Rect ();
			_sizel2.width =  _texture.sizes.x * _ratio;
			// The side height is the gap between the low-y corner and the high-y strip, so _size
			// must already be placed.
			_sizel2.height =  _size.y - _sizel.y - _sizel.height;
			_sizel2.x = _back.x;
			_sizel2.y = _back.y + _sizel.height;
			setSizes (_texture, ref _sizel2);

			_texture = trnsfrm.FindGui (_name + "_r_c").guiTexture;
			Rect _sizer2 = new Rect (); 
			_sizer2.width =  _texture.sizes.x * _ratio;
			_sizer2.height =  _size.y - _sizer.y - _sizer.height;
			_sizer2.x = _back.x + _back.width - _sizer2.width;
			_sizer2.y = _back.y + _sizer.height;
			setSizes (_texture, ref _sizer2);

			_texture = trnsfrm.FindGui (_name + "_c_c").guiTexture;
			Rect _sizec2 = new Rect ();
			_sizec2.width = _sizer2.x - _sizel2.x - _sizel2.width;
			_sizec2.height =  _sizel2.height;
			_sizec2.x = _back.x + _sizel2.width;
			_sizec2.y = _sizel2.y;
			setSizes (_texture, ref _sizec2);
		}
	}
}
