using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Window node exposing its transform, parent, flags and a free tag object, and creating
	/// ITouchZone instances from a texture, a circle, a rectangle or the whole screen; each
	/// factory's zone id defaults to null.
	/// </summary>
	public interface IWindow
	{
		IWndTransform trnsfrm{get;}
		IWindow parent { get; }
		int flags{get;}
		/// <summary>
		/// Untyped slot of type object, the same type IWndList.getItemByTag takes.
		/// </summary>
		object tag { get; set; }

		ITouchZone addTouchZoneGuiTexture(IGuiTexture _tex, object _zoneId = null, bool _bFocuseless= false, bool _bIgnoreTexEnable = false);
		ITouchZone addTouchZoneGuiTexture(IGuiTexture _tex, float _xEdge, float _yEdge, float _width, float _height, object _zoneId =null, bool _bIgnoreTexEnable = false);
		ITouchZone addTouchZoneRound(float _xCenterScr, float _yCenterScr, float _radius, object _zoneId = null);
		ITouchZone addTouchZoneRect ( float _xLeft, float _yTop, float _width, float _height, object _zoneId = null);
		/// <summary>
		/// Takes no geometry; the only option is the focus switch, which defaults to false.
		/// </summary>
		ITouchZone addTouchZoneEverywhere ( bool _bFocuseless = false);
	}
}
