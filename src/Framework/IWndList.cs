using System;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Window holding a list of item windows, with orientation, gap, a float scroll position and
	/// per-item iteration.
	/// </summary>
	public interface IWndList : IWindow
	{
		int getItemsCount();
		IWindow getItemByTag(object _tag);

		bool getIsVertical();
		float getItemsGap();

		void setPos(float _fPos);
		float getPos();


		void forEachItem(Action<IWndTransform> _callback);
		/// <summary>
		/// Generic overload hands each item to the callback as T, which must implement IWindow.
		/// </summary>
		void forEachItem<T>(Action<T> _callback)where T:IWindow;
	}
}
