namespace com.renvoto.baselib.datacenter
{
	/// <summary>
	/// Callback receiving loaded data of type T with its id and alias.
	/// </summary>
	public interface IDataLoaded<T>
	{
		void onDataLoaded(string dataId, string dataAlias, T data);
	}
}
