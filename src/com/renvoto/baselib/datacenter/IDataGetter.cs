namespace com.renvoto.baselib.datacenter
{
	/// <summary>
	/// Returns data of type T for an id and alias pair.
	/// </summary>
	public interface IDataGetter<T>
	{
		T getData(string imageId, string imageAlias);
	}
}
