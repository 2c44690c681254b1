/*
 * mVal holds the ShortList of waiting callbacks while mDataId loads, then the loaded value; once
 * loaded, a new listener is answered at once and no load starts.
 */
using System;
using Framework.misc;

namespace com.renvoto.baselib.datacenter.impl
{
	public class DataDispatcher<T> : IDataDispatcher<T> where T : class
	{
		private String mDataId;
		private System.Object mVal;
		
		public bool addListener(String dataId, String dataAlias, IDataLoaded<T> callback)
		{
			bool bLoaderStarted = false;
			
			// A new id drops the old value and any waiting callbacks, which are never called.
			if(mDataId != dataId) 
			{
				bLoaderStarted = true;
				mDataId = dataId;
				mVal = new ShortList<IDataLoaded<T>>();
			}
			
			if( mVal is ShortList<IDataLoaded<T>> ) 
			{
				if( callback != null ) (mVal as ShortList<IDataLoaded<T>>).Add(callback);
			}
			else if( callback != null )
			{
				callback.onDataLoaded(dataId, dataAlias, mVal as T );
			}
			
			return bLoaderStarted;
		}

		public void dispatchData(String dataId, String dataAlias, IDataGetter<T> dataGetter)
		{
			if(dataId != mDataId) return;

			T loaderData = dataGetter.getData( dataId, dataAlias );

			ShortList<IDataLoaded<T>> shortList = mVal is ShortList<IDataLoaded<T>> ? (mVal as ShortList<IDataLoaded<T>>) : null;
			// Stored before the callbacks run, so a callback that registers again for the same id
			// is answered at once.
			mVal = loaderData;
			
			if( shortList != null )
				foreach( IDataLoaded<T> callback in shortList )
			{
				callback.onDataLoaded(dataId, dataAlias, loaderData);
			}
		}
	}
}
