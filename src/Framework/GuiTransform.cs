/*
 * Wraps one Unity Transform as a flat GUI element whose x and y map to the transform's x and z,
 * and exposes it through the texture, text, material and hierarchy interfaces. Positions and sizes
 * are converted between viewport, screen and world space with MyVector2, and the texture side
 * shifts local positions by an anchor read from the object's layer. The scratch values vec, rec
 * and tmp are static and shared by every instance, and getters that return MyVector2.set results
 * hand out one shared object that the next such call overwrites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Framework
{
	public class GuiTransform : IEnumerable, IEnumerable<IGuiTransform>, IGuiTransform, IGuiElement, IGuiTexture, IGuiText, IGuiTextMaterial
	{
		/// <summary>
		/// Written by enumeratorGui and read by the plain IEnumerable&lt;IGuiTransform&gt;
		/// enumerator, so the last enumeratorGui call decides whether later foreach loops get fresh
		/// wrappers.
		/// </summary>
		static bool bUniqueEnumItems = false;
		protected static Vector3 vec = new Vector3();
		protected static Rect rec = new Rect();
		protected static MyVector2 tmp = new MyVector2();
		protected static readonly MyVector2 wzero = new MyVector2(0f, 0f, CoordSpace.CS_WORLD);
		static TextMesh _tmSingle = null;
		/// <summary>
		/// On first use, finds a scene object named "__tf" and caches its TextMesh, which measures
		/// text while the real element is inactive.
		/// </summary>
		protected static TextMesh tmSingle
		{ get { return _tmSingle ?? (_tmSingle = GameObject.Find("__tf").GetComponent<TextMesh>()); } }

		public GuiTransform()
		{ }

		public GuiTransform(Object _prefab, IGuiTransform _parent, string _name = null)
		{ instantiate(_prefab, _parent, _name); }

		// IEnumerable
		IEnumerator IEnumerable.GetEnumerator()
		{ yield return null; }//обязательно нужен хоть какой-то NULL для компиляции

		// IEnumerable<IGuiTransform>
		IEnumerator<IGuiTransform> IEnumerable<IGuiTransform>.GetEnumerator()
		{ return new GuiTransformEnum(this.transform, bUniqueEnumItems); }

		// IGuiTransform
		public string name
		{ get; protected set; }
		public Transform transform
		{ get; set; }
		public float angleRad
		{ set { angleDeg = value * 180f / Mathf.PI; } }
		/// <summary>
		/// Transform.Rotate adds to the current rotation, so the amount is the target angle minus
		/// the current eulerAngles.y, offset by 180, applied about z.
		/// </summary>
		public virtual float angleDeg
		{ set {
				vec.Set(0, 0, value - transform.localRotation.eulerAngles.y + 180);
				transform.Rotate(vec);
			} }
		System.Collections.Generic.IEnumerable<IGuiTransform> IGuiTransform.enumeratorGui(bool _bUniqueItems)
		{
			// Walks the transform's children itself: on a WndTransform a foreach over this object
			// would pick its IEnumerable<IWndTransform> (child windows) instead.
			bUniqueEnumItems = _bUniqueItems;
			IEnumerator<IGuiTransform> e = new GuiTransformEnum(transform, _bUniqueItems);
			while (e.MoveNext()) yield return e.Current;
		}
		/// <summary>
		/// Builds a new wrapper over a child found by name or path, and returns null if there is
		/// none; nothing is instantiated.
		/// </summary>
		IGuiTransform IGuiTransform.FindGui(string _name)
		{
			Transform trans = this.transform.Find(_name);
			if (null == trans) return null;
			var t2d = new GuiTransform{ name = _name, transform = trans};
			return t2d;
		}
		public void destroy()
		{if (null != transform) { Object.Destroy(transform.gameObject); transform = null; }}
		bool IGuiTransform.active
		{
			get { return transform.gameObject.activeInHierarchy; }
			set { if (null != transform) transform.gameObject.SetActive(value); }
		}
		/// <summary>
		/// The prefab may be a component or a GameObject. Assigning parent keeps the world
		/// position, so the prefab's local position is saved and restored; a null parent means
		/// Window.stage.
		/// </summary>
		public void instantiate(Object _prefab, IGuiTransform _parent, string _name = null)
		{
			Object obj = Object.Instantiate(_prefab);
			transform = (obj is MonoBehaviour) ? (obj as MonoBehaviour).transform : (obj as GameObject).transform;
			if (_name == null) name = transform.name;
			else transform.name = name = _name;
			Vector3 v = transform.localPosition;
			transform.parent = ((_parent ?? Window.stage) as GuiTransform).transform;
			transform.localPosition = v;
		}
		/// <summary>
		/// guiText and guiTexture return this object only when the matching component is present,
		/// so callers can use null as the capability test.
		/// </summary>
		IGuiText IGuiTransform.guiText
		{ get { return (null != transform.GetComponent<TextMesh>()) ? (this as IGuiText) : null; } }
		IGuiTexture IGuiTransform.guiTexture
		{ get { return (null != transform.GetComponent<MeshFilter>()) ? (this as IGuiTexture) : null; } }

		//IGuiTexture
		Rect IGuiTexture.GetScreenRect()
		{
			MyVector2 centerPxl = position._convertAbs(CoordSpace.CS_SCREEN);
			MyVector2 scrSize = (this as IGuiTexture).sizes;
			// The element is centered on its position, so the rect starts half a size left and up
			// of the center in pixels.
			rec.Set(centerPxl.x - 0.5f * scrSize.x, centerPxl.y - 0.5f * scrSize.y, scrSize.x, scrSize.y);
			return rec;
		}
		/// <summary>
		/// localScale divided by 100 is the world size. The setter keeps the anchored edge in
		/// place: for a LowerLeft element growing from width 2 to 4, the x anchor offset goes from
		/// 1 to 2, so the element moves +1. The passed value is converted in place.
		/// </summary>
		MyVector2 IGuiTexture.sizes // in screen space
		{ get { return new MyVector2(transform.localScale.x / 100f, transform.localScale.y / 100f, CoordSpace.CS_WORLD).convert(CoordSpace.CS_SCREEN);  }
		  set {
			value.convert(CoordSpace.CS_WORLD);
			MyVector2 anchorDelta = getAnchorDelta();
			vec.Set(value.x * 100, value.y * 100, 1);
			transform.localScale = vec;
			MyVector2 anchorDeltaDelta = getAnchorDelta();
			vec.Set(anchorDeltaDelta.x-anchorDelta.x, 0, anchorDeltaDelta.y-anchorDelta.y);
			transform.localPosition += vec;
		  } }
		MyAnchor IGuiTexture.anchor
		{ get {
			// The anchor is stored as the layer minus 10; layers outside 10 to 18 give anchor 0,
			// and layer 13 gives 3.
			int anchor = transform.gameObject.layer - 10;
			return (MyAnchor) (((0 > anchor) || (8 < anchor)) ? 0 : anchor);
		  } }
		Texture IGuiTexture.texture
		{ get { return transform.renderer.material.mainTexture; }
		  set { transform.renderer.material.mainTexture = value; } }
		Color IGuiTexture.color
		{ get { return transform.renderer.material.color; }
		  set { transform.renderer.material.color = value; } }
		void IGuiTexture.setURange(float _uRange, float _texWidthDivHeight, float _angleRad, float _pxlOffsetDivHeightV, float _pxlOffsetDivWidthU)
		{
			// L is _uRange scaled by the transform's y/x scale ratio, so the second edge's range
			// matches the element's aspect; the four corner UVs are rotated by _angleRad and
			// shifted by the offsets.
			float L = _uRange * transform.localScale.y/transform.localScale.x;//по ю оно и есть _uRange
			float cos = Mathf.Cos(_angleRad);
			float sin = Mathf.Sin(_angleRad);
			float uOffset = _pxlOffsetDivHeightV * (L * _texWidthDivHeight);
			// Keeps only the fractional part; the int cast truncates toward zero, so 2.3 becomes
			// 0.3 and -2.3 becomes -0.3.
			uOffset -= (int)uOffset;
			float vOffset = _pxlOffsetDivWidthU * _uRange;
			vOffset -= (int)vOffset;
			transform.GetComponent<MeshFilter>().mesh.uv = new[]{
				new Vector2(0 + vOffset,                      0 + uOffset),//не *L -но перенос на пиксель работает три пол-пикселя
				new Vector2(_uRange * cos + vOffset,           -_uRange * sin * _texWidthDivHeight + uOffset),//не *L - но перенос на пиксель работает три пол-пикселя
				new Vector2(-L * sin + vOffset,                -L * cos * _texWidthDivHeight + uOffset),
				new Vector2(_uRange * cos - L * sin + vOffset, (-_uRange * sin - L * cos) * _texWidthDivHeight + uOffset)
			};
		}
		void IGuiTexture.setVRange(float _vRange, float _texWidthDivHeight, float _angleRad)
		{
			// Like setURange but without offsets; here the U components are divided by the texture
			// aspect.
			float W = _vRange * transform.localScale.x/transform.localScale.y;//по ю оно и есть _uRange
			float cos = Mathf.Cos(_angleRad);
			float sin = Mathf.Sin(_angleRad);
			transform.GetComponent<MeshFilter>().mesh.uv = new[]{
				new Vector2(0f, 0f),
				new Vector2(W * cos /_texWidthDivHeight, -W * sin), //  W=_vRange работает мастшабирование + повороты uv в вершинах не пережили поворот трансформа
				new Vector2(-_vRange * sin /_texWidthDivHeight, -_vRange * cos),
				new Vector2((W * cos - _vRange * sin) /_texWidthDivHeight, -W * sin - _vRange * cos)
			};
		}

		//IGuiText
		Rect IGuiText.GetScreenRect()
		{
			// Takes the rendered text's world bounds, maps their x/z center to screen pixels with
			// offsets, and scales the extent by sd2wd into a centered rect.
			TextMesh tm = transform.GetComponent<TextMesh>();
			Bounds bnds = tm.renderer.bounds;
			Vector3 wldCenter = bnds.center;
			Vector3 wldSize = bnds.size;
			MyVector2 centerPxl = MyVector2.set(wldCenter.x, wldCenter.z, CoordSpace.CS_WORLD)._convertAbs(CoordSpace.CS_SCREEN);
			rec.Set(centerPxl.x - 0.5f * wldSize.x * BillCamera.sd2wd, centerPxl.y - 0.5f * wldSize.z * BillCamera.sd2wd,
					wldSize.x * BillCamera.sd2wd, wldSize.z * BillCamera.sd2wd);
			return rec;
		}
		string IGuiText.text
		{ get { return transform.GetComponent<TextMesh>().text; }
		  set { transform.GetComponent<TextMesh>().text = value; } }
		int IGuiText.fontSize
		{ get { return Mathf.RoundToInt(transform.localScale.x/50f*Screen.height); }
		  set { transform.localScale = Vector3.one * (50f * value/Screen.height); } }
		MyVector2 IGuiText.sizes // in pixels
		{ get { Vector3 wldScalarSize;
				// When inactive, the text is laid out on the shared tmSingle instead, and its
				// bounds are scaled by this element's localScale.x times 0.1; the setter ignores
				// its value.
				if (((IGuiTransform)this).active)
					wldScalarSize = transform.GetComponent<TextMesh>().renderer.bounds.size;
				else {
					tmSingle.text = (this as IGuiText).text;
					wldScalarSize = tmSingle.renderer.bounds.size * (transform.localScale.x * 0.1f);
				}
				return MyVector2.set(wldScalarSize.x, wldScalarSize.z, CoordSpace.CS_WORLD).convert(CoordSpace.CS_SCREEN);  }
		  set { } }
		MyAnchor IGuiText.anchor
        { get {
			switch(transform.GetComponent<TextMesh>().anchor)
			{
				case TextAnchor.LowerCenter: return MyAnchor.LowerCenter;
				case TextAnchor.LowerLeft: return MyAnchor.LowerLeft;
				case TextAnchor.LowerRight: return MyAnchor.LowerRight;
				case TextAnchor.UpperCenter: return MyAnchor.UpperCenter;
				case TextAnchor.UpperLeft: return MyAnchor.UpperLeft;
				case TextAnchor.UpperRight: return MyAnchor.UpperRight;
				case TextAnchor.MiddleCenter: return MyAnchor.MiddleCenter;
				case TextAnchor.MiddleLeft: return MyAnchor.MiddleLeft;
				case TextAnchor.MiddleRight: return MyAnchor.MiddleRight;
			}
			return MyAnchor.MiddleCenter;
		  } }
		IGuiTextMaterial IGuiText.material
		{ get { return this as IGuiTextMaterial; } }

		//IGuiElement
		IGuiTransform IGuiElement.trnsfrm
		{ get { return this; } }
		bool IGuiElement.enabled
		{ get { return transform.gameObject.GetComponent<MeshRenderer>().enabled; }
		  set { transform.gameObject.GetComponent<MeshRenderer>().enabled = value; } }

		//IGuiTextMaterial
		Color IGuiTextMaterial.color
		{ get { return transform.renderer.material.color; }
		  set { transform.renderer.material.color = value; } }

		/// <summary>
		/// The getter returns the shared MyVector2.set object, so copy it before the next such
		/// call; the setter forces z scale to 1.
		/// </summary>
		public virtual MyVector2 localScale
		{ get { return MyVector2.set(transform.localScale.x, transform.localScale.y); }
		  set { vec.Set(value.x, value.y, 1); transform.localScale = vec; } }
		/// <summary>
		/// Reads the world x/z as an absolute viewport point. The setter converts a copy in tmp,
		/// and a NaN component leaves that axis unchanged, so (NaN, 0.5) moves only vertically.
		/// </summary>
		public MyVector2 position
		{ get { return new MyVector2(transform.position.x, transform.position.z, CoordSpace.CS_WORLD)._convertAbs(CoordSpace.CS_VIEWPORT); }
		  set { tmp.copyFrom(value)._convertAbs(CoordSpace.CS_WORLD);
			vec = transform.position;
			if (!float.IsNaN(value.x)) vec.x = tmp.x;
			if (!float.IsNaN(value.y)) vec.z = tmp.y;
			transform.position = vec;
		  } }
		/// <summary>
		/// Converts without offsets and reports the anchor point rather than the center: the anchor
		/// delta is subtracted on read and added on write.
		/// </summary>
		public MyVector2 localPosition
		{ get { MyVector2 anchorDelta = getAnchorDelta();
				return new MyVector2(transform.localPosition.x - anchorDelta.x, transform.localPosition.z - anchorDelta.y, CoordSpace.CS_WORLD).convert(CoordSpace.CS_VIEWPORT); }
		  set { tmp.copyFrom(value).convert(CoordSpace.CS_WORLD);
			MyVector2 anchorDelta = getAnchorDelta();
			vec = transform.localPosition;
			if (!float.IsNaN(value.x)) vec.x = tmp.x + anchorDelta.x;
			if (!float.IsNaN(value.y)) vec.z = tmp.y + anchorDelta.y;
			transform.localPosition = vec;
		  } }

		/// <summary>
		/// The world offset from the anchor point to the center: left anchors give +half width,
		/// right anchors -half; upper anchors -half height, lower anchors +half. The shared wzero
		/// must not be modified.
		/// </summary>
		private MyVector2 getAnchorDelta()
    	{
			if (MyAnchor.MiddleCenter == (this as IGuiTexture).anchor) return wzero;
			MyVector2 elmntSize = (this as IGuiTexture).sizes.convert(CoordSpace.CS_WORLD);
			float elmntSizeX2 = 0.5f*elmntSize.x;
			float elmntSizeY2 = 0.5f*elmntSize.y;
			MyAnchor anchor = ((this as IGuiTexture).anchor);
			float anchorX = ((MyAnchor.LowerLeft == anchor) || (MyAnchor.MiddleLeft == anchor) || (MyAnchor.UpperLeft == anchor))
								? elmntSizeX2
								: ((MyAnchor.LowerRight == anchor) || (MyAnchor.MiddleRight == anchor) || (MyAnchor.UpperRight == anchor))
									? -elmntSizeX2
									: 0f;
			float anchorY = ((MyAnchor.UpperLeft == anchor) || (MyAnchor.UpperCenter == anchor) || (MyAnchor.UpperRight == anchor))
								? -elmntSizeY2
								: ((MyAnchor.LowerLeft == anchor) || (MyAnchor.LowerCenter == anchor) || (MyAnchor.LowerRight == anchor))
									? elmntSizeY2
								: 0f;
			return new MyVector2(anchorX, anchorY, CoordSpace.CS_WORLD);
		}
	}// class GuiTransform

	public class GuiTransformEnum : System.IDisposable, System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<IGuiTransform>
	{
		System.Collections.IEnumerator enumTrans2d;
		bool bUnique;
		
		public GuiTransformEnum(Transform _trans2d, bool _bUniqueItems)
		{ enumTrans2d = _trans2d.GetEnumerator();
		  bUnique = _bUniqueItems; }
 
		// IEnumerator
		object IEnumerator.Current
		{ get { return null; } }

		// IEnumerator<T>
		IGuiTransform IEnumerator<IGuiTransform>.Current
		{ get { return GuiTransform22.get (enumTrans2d.Current as Transform, bUnique); } }

		// IDisposable
		void System.IDisposable.Dispose()
		{ enumTrans2d = null; }

		public void Reset()
		{ enumTrans2d.Reset(); }

		public bool MoveNext()
		{ return enumTrans2d.MoveNext(); }

		/// <summary>
		/// When items are not unique, one singleton wrapper is rebound to each child, so a stored
		/// item changes as enumeration advances; unique mode allocates a wrapper per child.
		/// </summary>
		private class GuiTransform22 : GuiTransform
		{
			static GuiTransform22 singleton = new GuiTransform22();
			public static GuiTransform get(Transform _t2d, bool _bUnique)
			{
				GuiTransform22 t2d = _bUnique ? new GuiTransform22() : singleton;
				t2d.name = _t2d.name;
				t2d.transform = _t2d;
				return t2d;
			}
		}
	}
}
