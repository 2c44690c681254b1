/*
 * Listener registry keyed by event type: add, remove and dispatch each take a matching EvT, which
 * must be a reference type.
 */
namespace Framework
{
	public interface IEventDispatcher
	{
		void addEventListener<EvT>(EvListener<EvT> listener, int priority = 0) where EvT : class;
		void removeEventListener<EvT>(EvListener<EvT> listener) where EvT:class;
		void dispatchEvent<EvT>(EvT e)where EvT:class;
	}
}
