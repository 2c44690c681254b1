using UnityEngine;

namespace Framework.imageManager
{
	/// <summary>
	/// Byte-valued relevance levels 1 to 4; the default value 0 matches no member.
	/// </summary>
	public enum IMAGE_RELEVANCE : byte
	{
		ORIGINAL_NULL = 1,
		DISK_CACHE_NOTNULL = 2,
		SUBSTITUTE_NOTNULL = 3,
		ORIGINAL_NOTNULL = 4,
	}
}
