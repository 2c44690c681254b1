/*
 * Creates one DataCenter on the first get and returns it on every later call.
 */
namespace com.renvoto.baselib.datacenter
{
	public class IDataCenterInstance
	{
		private static IDataCenter mInstance = null;

		
		public static IDataCenter get()
		{
			if(mInstance == null)
			{
				mInstance = new com.renvoto.baselib.datacenter.impl.DataCenter();
			}
			return mInstance;
		}
	}
}
