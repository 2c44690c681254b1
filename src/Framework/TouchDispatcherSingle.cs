/*
 * Forwards touch commands of one CmdTouchWnd type to a single callback; priority is ignored.
 */
using System;

namespace Framework
{
    /// <summary>
    /// 特化的Dispatcher類：只有一個顯式註冊的handler時，會比通用多event-dispatcher更有效率。
    /// </summary>
    /// <typeparam name="SingleEvT">該Dispatcher只放對應此容器的handler</typeparam>
    public class TouchDispatcherSingle<SingleEvT> :
        ITouchDispatcher where SingleEvT : CmdTouchWnd
    {
        private Action<SingleEvT> callback;


        public void addTouchListener<T>(Action<T> listener, int priority = 0) where T : CmdTouchWnd
        {
            // The first listener that converts to Action<SingleEvT> is kept; later ones are
            // ignored while it is set.
            callback = callback ?? listener as Action<SingleEvT>;
        }

        public void dispatchTouch<T>(T _tch) where T : CmdTouchWnd
        {
            // Subclasses of SingleEvT match as well.
            if (_tch is SingleEvT)
            {
                callback(_tch as SingleEvT);
            }
        }
    }
}
