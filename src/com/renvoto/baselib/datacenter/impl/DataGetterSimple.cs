/*
 * Returns the value it was built with for any id and alias.
 */
namespace com.renvoto.baselib.datacenter.impl
{
	public class DataGetterSimple<T> : IDataGetter<T>
	{
		private T mVal;

		public DataGetterSimple(T val)
		{
			mVal = val;
		}

		T IDataGetter<T>.getData( string imageId, string imageAlias )
		{
			return mVal;
		}
	}
}
