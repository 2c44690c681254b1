namespace com.renvoto.baselib.datacenter
{
	/// <summary>
	/// Data hub: loadData passes an id, alias, provider and callback; onDataLoaded takes the result
	/// for that id and alias through a getter.
	/// </summary>
	public interface IDataCenter
	{
		void loadData<T>(string dataId, string dataAlias, IDataProvider<T> provider, IDataLoaded<T> callback) where T:class;

		void onDataLoaded<T>(string dataId, string dataAlias, IDataGetter<T> dataGetter)where T:class;
	}
}
