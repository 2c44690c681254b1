/*
 * Node in a named GUI hierarchy that finds and enumerates child nodes and can destroy itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework
{
	public interface IGuiTransform
	{
		string name { get; }
		IGuiText guiText { get; }
		IGuiTexture guiTexture { get; }
		IGuiTransform FindGui(string name);

		/// <summary>
		/// _bUniqueItems is false when the caller omits it.
		/// </summary>
		IEnumerable<IGuiTransform> enumeratorGui(bool _bUniqueItems = false);

		MyVector2 localScale { get; set; }
		MyVector2 localPosition { get; set; }
		MyVector2 position { get; set; }
		/// <summary>
		/// Rotation is write-only and can be set in radians or in degrees.
		/// </summary>
		float angleRad { set; }
		float angleDeg { set; }

		bool active { get; set; }

		void destroy();
	}
}
