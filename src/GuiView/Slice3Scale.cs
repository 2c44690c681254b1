/*
 * Lays out a three-piece background, top, centre and bottom GUI textures named from one prefix,
 * inside a rectangle, with the _c_t piece on the high-y edge: both caps keep their scaled height
 * and the centre takes what is left.
 */
using UnityEngine;
using Framework;

namespace GuiView
{
	/// <summary> Изменение размеров 3-разрезного объекта. </summary>
	public class Slice3Scale
	{
		public Slice3Scale ()
		{
		}

		/// <summary> Позиционирование спрайтов в прямоугольник с соблюдением пропорций. </summary>
		public static void placeItemBack (IGuiTransform trnsfrm, ref Rect _back, float _ratio, string _name)
		{
			IGuiTexture _texture = trnsfrm.FindGui (_name + "_c_t").guiTexture;
			Rect _size = new Rect ();
			_size.width = _back.width;
			_size.height = _texture.sizes.y * _ratio;
			_size.x = _back.x;
			_size.y = _back.y + _back.height - _size.height;
			Slice7Scale.setSizes (_texture, ref _size);
			_texture.setVRange (1, 1);		// масштабировать текстуру по горизонтали

			_texture = trnsfrm.FindGui (_name + "_c_d").guiTexture;
			Rect _sized = new Rect ();
			_sized.width = _back.width;
			_sized.height = _texture.sizes.y * _ratio;
			_sized.x = _back.x;
			_sized.y = _back.y;
			Slice7Scale.setSizes (_texture, ref _sized);
			_texture.setVRange (1, 1);

			_texture = trnsfrm.FindGui (_name + "_c_c").guiTexture;
			Rect _sizec = new Rect ();
			_sizec.width = _back.width;
			// The centre height is what the caps leave: a back 200 high with 40-high caps at ratio
			// 1 gives 120, starting 40 above the low edge.
			_sizec.height = _back.height - _size.height - _sized.height;
			_sizec.x = _back.x;
			_sizec.y = _back.y + _sized.height;
			// This is the stretch factor across the centre: a 300-wide back over a 100-wide
			// texture at ratio 1 gives 3.
			float _scalewToh = _sizec.width / (_texture.sizes.x * _ratio);
			Slice7Scale.setSizes (_texture, ref _sizec);
			_texture.setURange (_scalewToh, 1);		// масштабировать текстуру по вертикали
		}
	}
}
