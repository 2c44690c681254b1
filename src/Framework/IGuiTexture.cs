/*
 * Textured GUI element with the same rect, anchor and sizes members as IGuiText, plus texture,
 * tint and UV range setters.
 */
using UnityEngine;

namespace Framework
{
	public interface IGuiTexture : IGuiElement
	{
		Rect GetScreenRect();

		MyAnchor anchor { get;}
		MyVector2 sizes { get; set; }

		Texture texture { get; set; }
		Color color { get; set; }
		/// <summary>
		/// Angle and both offsets default to 0, so callers may pass only the range and the texture
		/// width divided by height.
		/// </summary>
		void setURange(float _uRange, float _texWidthDivHeight, float _angleRad = 0, float _offsetV = 0, float _offsetU = 0);
		void setVRange(float _uRange, float _texWidthDivHeight, float _angleRad = 0);
	}
}
