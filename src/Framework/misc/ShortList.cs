/*
 * A list that keeps a single item directly in an object field and switches to a List<T> only when
 * a second item is added. Typed enumeration walks that list, or for a single item uses
 * _ScalarEnum, which yields the item at most once.
 */
using System.Collections;
using System.Collections.Generic;
using System;

namespace Framework.misc {
	public class ShortList<T> : IEnumerable<T>
	{
		object items;

		public ShortList()
		{
		}

		public ShortList(T item)
		{
			Add(item);
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			yield return null;
		}
		
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return
				items is List<T> ?
				(IEnumerator<T>)(items as List<T>).GetEnumerator() :
				new _ScalarEnum<T>(items);
		}

		public void Add(T item)
		{
			// Adding null to an empty list leaves items null, so the list stays empty.
			if(items == null)
			{
				items = item;
			}
			else if(items is List<T>)
			{
				(items as List<T>).Add(item);
			}
			else
			{
				List<T>	l = new List<T>();
				l.Add((T)items);
				l.Add(item);
				items = l;
			}
		}
	}
	
		public class _ScalarEnum<T> : IEnumerator<T> 
		{
			object item;
			bool moved;

			public _ScalarEnum(object _item)
			{
				item = _item;
			}

			object IEnumerator.Current		{	get {	return null;	}}
			/// <summary>
			/// Reading Current also clears the item, so only the first read returns it.
			/// </summary>
			T IEnumerator<T>.Current		{	get {	T		ret = (T)item;	item = null;	return ret;	}}

			void IDisposable.Dispose() {}
			public void Reset() {}
			public bool MoveNext()
			{
				// A null item, as in an empty list, yields nothing, and after the first call this
				// always returns false.
				bool ret = item != null && !moved;
				moved = true;
				return ret;
			}
		}
}
