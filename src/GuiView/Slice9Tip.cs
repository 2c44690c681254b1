/*
 * Builds a tooltip background from nine frame pieces plus a pointer piece _p that can sit on the
 * top, bottom or right edge. placeItemBack first passes the pieces through UsefulFunc.scaleRect
 * with the ratio, then posItemBack sets every rect with Slice7Scale.setSizes, keeping corners at
 * their current size and stretching strips and centre between them. The edge picked by the tip
 * type is split into a strip _tipWidth long, the pointer, and a second strip that fills the rest.
 */
using UnityEngine;
using Framework;
using Shared;

namespace GuiView
{
	/// <summary> Все, что касается текста подсказки: сам текст и подложка. </summary>
	public class Slice9Tip
	{
		public Slice9Tip ()
		{
		}

		/// <summary> Только изменение размеров подсказки: подложки и текста. </summary>
		public static void scaleItemBack (IGuiTransform trnsfrm, float _ratio, string _name)
		{
			// This leaves out _c_c, _c_t2, _c_d2 and _r_c2, because posItemBack sizes them wholly
			// from the other pieces.
			IGuiTexture _texture = trnsfrm.FindGui (_name + "_l_d").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);

			_texture = trnsfrm.FindGui (_name + "_l_t").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);

			_texture = trnsfrm.FindGui (_name + "_r_d").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);

			_texture = trnsfrm.FindGui (_name + "_r_t").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);
		
			_texture = trnsfrm.FindGui (_name + "_c_t").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);

			_texture = trnsfrm.FindGui (_name + "_c_d").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);

			_texture = trnsfrm.FindGui (_name + "_l_c").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);

			_texture = trnsfrm.FindGui (_name + "_r_c").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);

			_texture = trnsfrm.FindGui (_name + "_p").guiTexture;
			UsefulFunc.scaleRect (_texture, _ratio);
		}

		/// <summary>
		/// Only positions and stretches pieces and never scales them, so calling it alone keeps
		/// every piece at its current size.
		/// </summary>
		public static void posItemBack (IGuiTransform trnsfrm, ref Rect _back, string _name
		                                       , TipType _tipType, float _tipWidth)
		{
			// LEFT-DOWN
			IGuiTexture _texture = trnsfrm.FindGui (_name + "_l_d").guiTexture;
			Rect _size = new Rect (); 
			// Corners keep their current texture size and are never stretched.
			_size.width =  _texture.sizes.x;
			_size.height =  _texture.sizes.y;
			_size.x = _back.x;
			_size.y = _back.y;
			Slice7Scale.setSizes (_texture, ref _size);

			// LEFT-TOP
			_texture = trnsfrm.FindGui (_name + "_l_t").guiTexture;
			Rect _sizel = new Rect (); 
			_sizel.width =  _texture.sizes.x;
			_sizel.height =  _texture.sizes.y;
			_sizel.x = _back.x;
			_sizel.y = _back.y + _back.height - _sizel.height;
			Slice7Scale.setSizes (_texture, ref _sizel);

			// RIGHT-DOWN
			_texture = trnsfrm.FindGui (_name + "_r_d").guiTexture;
			Rect _sizer = new Rect (); 
			_sizer.width =  _texture.sizes.x;
			_sizer.height =  _texture.sizes.y;
			_sizer.x = _back.x + _back.width - _sizer.width;
			_sizer.y = _back.y;
			Slice7Scale.setSizes (_texture, ref _sizer);

			// RIGHT-TOP
			_texture = trnsfrm.FindGui (_name + "_r_t").guiTexture;
			Rect _sizer1 = new Rect (); 
			_sizer1.width =  _texture.sizes.x;
			_sizer1.height =  _texture.sizes.y;
			_sizer1.x = _back.x + _back.width - _sizer1.width;
			_sizer1.y = _back.y + _back.height - _sizer1.height;
			Slice7Scale.setSizes (_texture, ref _sizer1);

			// CENTER-CENTER
			_texture = trnsfrm.FindGui (_name + "_c_c").guiTexture;
			Rect _sizecc = new Rect ();
			_sizecc.width = _sizer1.x - _sizel.x - _sizel.width;
			// The centre spans between the corners: a back 200×120 with 20×20 corners gives 160×80
			// at (x + 20, y + 20).
			_sizecc.height = _sizel.y - _size.y - _size.height;
			_sizecc.x = _back.x + _sizel.width;
			_sizecc.y = _back.y + _size.height;
			Slice7Scale.setSizes (_texture, ref _sizecc);

			// CENTER-TOP
			_texture = trnsfrm.FindGui (_name + "_c_t").guiTexture;
			Rect _scalet = new Rect ();
			// Edge strips keep their texture thickness and stretch only along the edge.
			_scalet.height = _texture.sizes.y;
			_scalet.y = _back.y + _back.height - _scalet.height;
			if (_tipType != TipType.TIP_TOP) {
				_scalet.width = _sizecc.width;
				_scalet.x = _sizecc.x;
				Slice7Scale.setSizes (_texture, ref _scalet);

			} else {
				_scalet.width = _tipWidth;
				_scalet.x = _sizecc.x;
				Slice7Scale.setSizes (_texture, ref _scalet);
				// --- YES-TIP
				_texture = trnsfrm.FindGui (_name + "_p").guiTexture;
				Rect _scalep = new Rect ();
				_scalep.width = _texture.sizes.x;
				_scalep.height = _texture.sizes.y;
				_scalep.x = _scalet.x + _scalet.width;
				// The pointer's low edge matches the strip's, so any extra height sticks out past
				// the high-y edge.
				_scalep.y = _scalet.y;
				Slice7Scale.setSizes (_texture, ref _scalep);
				// --- CENTER-TOP2
				_texture = trnsfrm.FindGui (_name + "_c_t2").guiTexture;
				Rect _scalet2 = new Rect ();
				_scalet2.x = _scalep.x + _scalep.width;
				// The second strip takes what the pointer and the first strip leave: centre width
				// 160, _tipWidth 60 and pointer 30 give 70, starting at centre x + 90.
				_scalet2.width = _sizecc.width - _scalep.width - _scalet.width;
				_scalet2.y = _scalet.y;
				_scalet2.height = _scalet.height;
				Slice7Scale.setSizes (_texture, ref _scalet2);
			}

			// CENTER-DOWN
			_texture = trnsfrm.FindGui (_name + "_c_d").guiTexture;
			Rect _scaled = new Rect ();
			_scaled.height = _texture.sizes.y;
			_scaled.y = _back.y;
			if (_tipType != TipType.TIP_DOWN) {
				_scaled.width = _sizecc.width;
				// back.x + _sizel.width equals _sizecc.x, so both branches start the strip at the
				// same x.
				_scaled.x = _back.x + _sizel.width;
				Slice7Scale.setSizes (_texture, ref _scaled);
				
			} else {
				_scaled.width = _tipWidth;
				_scaled.x = _sizecc.x;
				Slice7Scale.setSizes (_texture, ref _scaled);
				// --- YES-TIP
				_texture = trnsfrm.FindGui (_name + "_p").guiTexture;
				Rect _scalep = new Rect ();
				_scalep.width = _texture.sizes.x;
				_scalep.height = _texture.sizes.y;
				_scalep.x = _scaled.x + _scaled.width;
				// Here the pointer's high edge matches the bottom strip's, so any extra height
				// hangs out past the low-y edge.
				_scalep.y = _scaled.y - _scalep.height + _scaled.height;
				Slice7Scale.setSizes (_texture, ref _scalep);
				// --- CENTER-DOWN2
				_texture = trnsfrm.FindGui (_name + "_c_d2").guiTexture;
				Rect _scaled2 = new Rect ();
				_scaled2.x = _scalep.x + _scalep.width;
				// This mirrors the top case: the strip gets whatever width the first strip and the
				// pointer leave of the centre width.
				_scaled2.width = _sizecc.width - _scalep.width - _scaled.width;
				_scaled2.y = _scaled.y;
				_scaled2.height = _scaled.height;
				Slice7Scale.setSizes (_texture, ref _scaled2);
			}

			// LEFT-CENTER
			_texture = trnsfrm.FindGui (_name + "_l_c").guiTexture;
			Rect _scalel = new Rect ();
			_scalel.width = _texture.sizes.x;
			// The left side never carries a pointer and always spans the centre height.
			_scalel.height = _sizecc.height;
			_scalel.x = _back.x;
			_scalel.y = _back.y + _size.height;
			Slice7Scale.setSizes (_texture, ref _scalel);

			// RIGHT-CENTER
			_texture = trnsfrm.FindGui (_name + "_r_c").guiTexture;
			Rect _scaler = new Rect (); 
			_scaler.width = _texture.sizes.x;
			_scaler.x = _back.x + _back.width - _scaler.width;
			if (_tipType != TipType.TIP_RIGHT) {
				_scaler.height = _sizecc.height;
				_scaler.y = _back.y + _sizer.height;
				Slice7Scale.setSizes (_texture, ref _scaler);
				
			} else {
				// On the right edge _tipWidth is a length along y: the strip runs up from the
				// centre's low edge, the pointer sits above it, and _r_c2 fills up to the centre's
				// high edge.
				_scaler.height = _tipWidth;
				_scaler.y = _sizecc.y;
				Slice7Scale.setSizes (_texture, ref _scaler);
				// --- YES-TIP
				_texture = trnsfrm.FindGui (_name + "_p").guiTexture;
				Rect _scalep = new Rect ();
				_scalep.width = _texture.sizes.x;
				_scalep.height = _texture.sizes.y;
				_scalep.y = _scaler.y + _scaler.height;
				_scalep.x = _scaler.x;
				Slice7Scale.setSizes (_texture, ref _scalep);
				// --- RIGHT-CENTER2
				_texture = trnsfrm.FindGui (_name + "_r_c2").guiTexture;
				Rect _scaler2 = new Rect ();
				_scaler2.y = _scalep.y + _scalep.height;
				// With centre height 80, _tipWidth 30 and a 20-high pointer, 30 is left for _r_c2,
				// starting 50 above the centre's low edge.
				_scaler2.height = _sizecc.height - _scalep.height - _scaler.height;
				_scaler2.x = _scaler.x;
				_scaler2.width = _scaler.width;
				Slice7Scale.setSizes (_texture, ref _scaler2);
			}
		}

		/// <summary> Местоположение и изменение размеров подсказки: подложки и текста. </summary>
		public static void placeItemBack (IGuiTransform trnsfrm, ref Rect _back, float _ratio, string _name
		                                 , TipType _tipType, float _tipWidth)
		{
			// posItemBack reads each piece's current size, so the scaling must run first.
			scaleItemBack (trnsfrm, _ratio, _name);
			posItemBack (trnsfrm, ref _back, _name, _tipType, _tipWidth);
		}
	}
}
