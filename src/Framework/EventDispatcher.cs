using Framework;

namespace Framework
{
    public class EventDispatcher : EventDispatcherBase
    {
        protected override IEventDispatcher<EvT> createDispatcher<EvT>() { return new Dispatcher<EvT>(); }
        /// <summary>
        /// Listeners are called in the order they were added; priority is ignored.
        /// </summary>
        private class Dispatcher<EvT> : IEventDispatcher<EvT>
        {
            private event EvListener<EvT> evnt;
            public void  dispatch(object e) {if (evnt != null) evnt((EvT)e); }
            // the listener is removed before being added, so adding the same listener twice does not register it twice.
            public void addEventListener   (EvListener<EvT> listener, int priority= 0) { evnt -= listener;   evnt += listener; }
            public void removeEventListener(EvListener<EvT> listener)                  { evnt -= listener; }
        }
    }
}
