/*
 * Registers typed touch listeners and dispatches CmdTouchWnd subclasses to them; listener priority
 * defaults to 0.
 */
using System;

namespace Framework
{
	public interface ITouchDispatcher
	{
		void addTouchListener<T> ( System.Action<T> listener, int priority =0)where T:CmdTouchWnd;

        void dispatchTouch<T>(T _tch) where T : CmdTouchWnd;
	}
}
