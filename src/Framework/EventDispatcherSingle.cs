/*
 * Holds one callback for a single event type and forwards matching events to it, ignoring
 * priorities.
 */
namespace Framework
{
    /// <summary>
    /// 特化的Dispatcher類：只有一個顯式註冊的handler時，會比通用多event-dispatcher更有效率。
    /// </summary>
    /// <typeparam name="SingleEvT">該Dispatcher只放對應此容器的handler</typeparam>
    public class EventDispatcherSingle<SingleEvT> :
        IEventDispatcher where SingleEvT : class
    {
        private EvListener<SingleEvT> callback;


        public void addEventListener<EvT>(EvListener<EvT> listener, int priority = 0)
            where EvT : class
        {
            // Only an exact type match is stored, and it replaces any earlier callback; other
            // types are ignored.
            if (typeof(EvT) == typeof(SingleEvT))
            {
                callback = listener as EvListener<SingleEvT>;
            }
        }

        public void removeEventListener<EvT>(EvListener<EvT> listener)
            where EvT : class
        {
            // Clears the callback whatever listener is passed.
            callback = null;
        }

        public void dispatchEvent<EvT>(EvT e)
            where EvT : class
        {
            // Subclass instances match too; a callback must be registered before one arrives.
            if (e is SingleEvT)
            {
                callback(e as SingleEvT);
            }
        }
    }
}
