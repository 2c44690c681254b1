/*
 * Exposes a readable and writable UnityEngine Color for IGuiText.material.
 */
using UnityEngine;

namespace Framework
{
	public interface IGuiTextMaterial
	{
		Color color { get;set;}
	}
}
