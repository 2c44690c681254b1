/*
 * Static helpers for GuiTransform wrappers: one creates an element from a prefab and resets its
 * scale, and the other reparents an element while keeping its local position and scale.
 */
using UnityEngine;

namespace Framework
{
	public class GuiTransformService
	{
		public static IGuiTransform instantiate(Object _prefab, IGuiTransform _parent, string _name = null)
		{
			GuiTransform rv = new GuiTransform();
			// A parent that is not a GuiTransform becomes null here, so the element is placed
			// under Window.stage.
			rv.instantiate(_prefab, _parent as GuiTransform, _name);
			if (null != rv.transform)
				rv.transform.localScale = Vector3.one; // for coordinate transformation to work well
			return rv;
		}

		public static void setParent(IGuiTransform _child, IGuiTransform _parent)
		{
			Vector3 pos, scale;
			Transform childTrans = (_child as GuiTransform).transform;
			Transform parentTrans = (_parent as GuiTransform).transform;

			pos = childTrans.localPosition;
			scale = childTrans.localScale;
			childTrans.parent = parentTrans;
			childTrans.localPosition = pos;
			childTrans.localScale = scale;
		}
	}// class GuiTransformService
}
