/*
 * Routes asynchronous loads. loadData registers a callback and may start the provider, and
 * onDataLoaded passes the loader's result on. One DataDispatcher per element type and alias holds
 * the current id, the waiting callbacks and the loaded value.
 */
using System;
using System.Collections.Generic;

namespace com.renvoto.baselib.datacenter.impl
{
	public class DataCenter : IDataCenter
	{
		/// <summary>
		/// Inner values are stored as object so one outer map can hold dispatchers of different T.
		/// </summary>
		private Dictionary<Type, Dictionary<String, System.Object>> cache = new Dictionary<Type, Dictionary<String, System.Object>>();

		void IDataCenter.loadData<T> (String dataId, String dataAlias, IDataProvider<T> provider, IDataLoaded<T> callback)
		{
			IDataDispatcher<T> dispatcher = getDispatcher<T>(dataAlias, true);
			// The provider runs only for an id new to this dispatcher, so repeat requests share
			// one load.
			if( dispatcher.addListener(dataId, dataAlias, callback) )
				provider.loadData(dataId, dataAlias);
		}

		void IDataCenter.onDataLoaded<T> (String dataId, String dataAlias, IDataGetter<T> dataGetter)
		{
			// Results for an alias nobody asked for are dropped.
			IDataDispatcher<T> dispatcher = getDispatcher<T>(dataAlias, false);
			if( dispatcher != null )
				dispatcher.dispatchData(dataId, dataAlias, dataGetter);
		}

		private IDataDispatcher<T> getDispatcher<T>(string dataAlias, bool bCreateIfNotExists) where T : class
		{
			if(cache.ContainsKey(typeof(T))) 
			{
				Dictionary<String, System.Object> inner = cache[typeof(T)];
				
				if( inner.ContainsKey(dataAlias) )
				{
					return inner[dataAlias] as IDataDispatcher<T>;
				}
				else if( bCreateIfNotExists )
				{
					IDataDispatcher<T> dispatcher = new DataDispatcher<T>();
					inner.Add(dataAlias, dispatcher);
					return dispatcher;
				}
				else
				{
					return null;
				}
			}
			else
			{
				if( bCreateIfNotExists )
				{
					Dictionary<String, System.Object> inner = new Dictionary<String, System.Object>();
					cache.Add(typeof(T), inner);
					IDataDispatcher<T> dispatcher = new DataDispatcher<T>();
					inner.Add(dataAlias, dispatcher);
					return dispatcher;
				}
				else
				{
					return null;
				}
			}
		}
	}
}
