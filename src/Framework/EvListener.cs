/*
 * Callback that takes one event of type EvT; IEventDispatcher registers and removes listeners of
 * this type.
 */
namespace Framework
{
    public delegate void EvListener<EvT>(EvT e);
}
