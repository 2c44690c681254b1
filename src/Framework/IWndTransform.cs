using UnityEngine;
using System.Collections.Generic;

namespace Framework
{
	/// <summary>
	/// Window transform: a GUI transform that also dispatches events and reports its parent state,
	/// stage status, index and child windows.
	/// </summary>
	public interface IWndTransform : IGuiTransform, IEventDispatcher
	{
		bool hasParent { get; set; }
		bool isOnStage { get; }
		IWindow window { get; }

		int index { get; }

		IWndTransform FindWnd(string name, int index = -1);
		IEnumerable<IWndTransform> getChilds();
	}
}
