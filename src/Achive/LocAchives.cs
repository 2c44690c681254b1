/*
 * Maps integer keys to descriptors; getAchiveDesc returns null for an unknown key.
 */
using System.Collections;
using Framework;

namespace Achive
{
	public class LocAchives
	{
		protected Hashtable achiveDescs = new Hashtable();
		public LocAchives(){}
		
		public AchiveDesc getAchiveDesc(int _id)
		{
			return achiveDescs[_id] as AchiveDesc;
		}
	}
}
