namespace com.renvoto.baselib.datacenter
{
	/// <summary>
	/// Starts loading data for an id and alias and returns nothing.
	/// </summary>
	public interface IDataProvider<T>
	{
		void loadData (string dataId, string dataAlias);
	}
}
