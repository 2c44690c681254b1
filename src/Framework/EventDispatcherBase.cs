/*
 * Keeps one typed dispatcher per event type in a dictionary and creates it the first time a
 * listener is added for that type. Subclasses decide how each typed dispatcher stores and calls
 * listeners through createDispatcher. Dispatch looks up the event's runtime type, so listeners are
 * only called for an exact type match.
 */
using System;
using System.Collections.Generic;

namespace Framework
{
    public abstract class EventDispatcherBase : IEventDispatcher
    {
        private Dictionary <Type, object> disps = new Dictionary<Type, object>();
        protected EventDispatcherBase() {}
        public void addEventListener   <EvT>(EvListener<EvT> listener,int priority= 0) where EvT : class
            { IEventDispatcher<EvT> disp = getDisp<EvT>(true );    disp.addEventListener(listener, priority); }
        /// <summary>
        /// Removing never creates a dispatcher; an unknown type is a no-op.
        /// </summary>
        public void removeEventListener<EvT>(EvListener<EvT> listener)              where EvT : class
            { IEventDispatcher<EvT> disp = getDisp<EvT>(false);    if (disp != null) disp.removeEventListener(listener); }
        public void dispatchEvent<EvT>(EvT e) where EvT : class
        {
            // The runtime type is used, not EvT, so a listener added for a base class does not
            // receive events of a derived class.
            Type type = e.GetType();
            if (disps.ContainsKey(type))   ((IDispatchable)disps[type]).dispatch(e);
        }
        /// <summary>
        /// Returns null for an unregistered type unless bRetvalNotNull asks for a new dispatcher to
        /// be created and stored.
        /// </summary>
        private IEventDispatcher<EvT> getDisp<EvT>(bool bRetvalNotNull= false)
        {
            IEventDispatcher<EvT> retval = null;
            Type type = typeof(EvT);
            if (disps.ContainsKey(type))   retval = (IEventDispatcher<EvT>)disps[type];
            else if (bRetvalNotNull)       disps.Add(type, retval = createDispatcher<EvT>());
            return retval;
        }
        protected abstract IEventDispatcher<EvT> createDispatcher<EvT>();
        protected interface IDispatchable { void dispatch(object e); }
        protected interface IEventDispatcher<EvT> : IDispatchable
        {
            void addEventListener(EvListener<EvT> listener, int priority= 0);
            void removeEventListener(EvListener<EvT> listener);
        }
    }
}
