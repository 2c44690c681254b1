/*
 * Builds, per event type, a dispatcher that calls its listeners from highest to lowest priority.
 * The lists stay consistent while a dispatch loop runs: listeners added from inside a callback are
 * queued and applied after the loop. Removals shift the loop index so that no remaining listener
 * is skipped.
 */
using System;
using System.Collections.Generic;

namespace Framework
{
    public class EventDispatcherPriority : EventDispatcherBase
    {
        protected override IEventDispatcher<EvT> createDispatcher<EvT>()
        {
            return new Dispatcher<EvT>();
        }

        class Dispatcher<EvT> :
            IEventDispatcher<EvT>, IDispatchable
        {
            private bool bWithinForeach = false;
            private int iForeach;

            private List<EvListener<EvT>> listeners = new List<EvListener<EvT>>();
            /// <summary>
            /// Parallel to listeners: prioritys[i] belongs to listeners[i], kept in descending
            /// order.
            /// </summary>
            private List<int> prioritys = new List<int>();

            private List<EvListener<EvT>> delayedAddLst = new List<EvListener<EvT>>();
            private List<int> delayedAddPri = new List<int>();


            #region IDispatchable impl
            public void dispatch(object e)
            {
                bWithinForeach = true;

                iForeach = 0;
                while (iForeach < listeners.Count)
                {
                    listeners[iForeach]((EvT)e);
                    iForeach++;
                }

                bWithinForeach = false;

                // Queued additions are applied in queue order once the loop ends, and duplicates
                // are filtered out at that point.
                if (delayedAddLst.Count > 0)
                {
                    for (int i = 0; i < delayedAddLst.Count; ++i)
                    {
                        this.addEventListener(delayedAddLst[i], delayedAddPri[i]);
                    }

                    delayedAddLst.Clear();
                    delayedAddPri.Clear();
                }
            }
            #endregion


            #region IEventDispatcher<EvT> impl
            public void addEventListener(EvListener<EvT> listener, int priority = 0)
            {
                if (bWithinForeach)
                {
                    delayedAddLst.Add(listener);
                    delayedAddPri.Add(priority);
                    return;
                }

                if (-1 != listeners.IndexOf(listener))
                {
                    return;
                }

                // Inserts before the first entry whose priority is not above the new one, so ties
                // go in front: with [5, 0], adding at 0 gives [5, new, old].
                for (int i = 0; i <= prioritys.Count; ++i)
                {
                    if (i == prioritys.Count || priority >= prioritys[i])
                    {
                        listeners.Insert(i, listener);
                        prioritys.Insert(i, priority);
                        break;
                    }
                }
            }

            public void removeEventListener(EvListener<EvT> listener)
            {
                int index = listeners.IndexOf(listener);

                if (-1 == index)
                {
                    return;
                }

                listeners.RemoveAt(index);
                prioritys.RemoveAt(index);

                // Removing at or before the current index shifts later entries left; the decrement
                // lets the following ++ land on the next unvisited listener. Example: at iForeach
                // 2, removing index 1 makes it 1, then ++ gives 2, which is the old index 3.
                if (bWithinForeach && index <= iForeach)
                {
                    iForeach--;
                }
            }
            #endregion
        }
    }
}
