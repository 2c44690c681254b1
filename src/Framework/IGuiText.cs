/*
 * Text GUI element with the same rect, anchor and sizes members as IGuiTexture, plus text, font
 * size and an IGuiTextMaterial for color.
 */
using UnityEngine;

namespace Framework 
{
	public interface IGuiText : IGuiElement
	{
		Rect GetScreenRect();

		MyAnchor anchor { get;}
		MyVector2 sizes { get; set; }

		string text { get; set; }
		int fontSize { get; set; }
		IGuiTextMaterial material { get; }
	}
}
