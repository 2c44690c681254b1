namespace com.renvoto.baselib.datacenter.impl
{
	/// <summary>
	/// Keeps IDataLoaded listeners per id and alias, sends data to them through a getter, and
	/// reports a bool from addListener.
	/// </summary>
	public interface IDataDispatcher<T>
	{
		bool addListener(string dataId, string dataAlias, IDataLoaded<T> callback);
		void dispatchData(string dataId, string dataAlias, IDataGetter<T> dataGetter);
	}
}
