using UnityEngine;

namespace Interface
{
	/// <summary>
	/// Maps an item index to a Vector3 position through calcItemPos.
	/// </summary>
	public interface IDisposition
	{
		Vector3 calcItemPos(int _i);
	}
}
