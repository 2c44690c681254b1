/*
 * Maps Unity's system language to the interface language: Russian stays Russian and anything else
 * gives English, and subclasses may override this.
 */
using UnityEngine;

namespace com.renvoto.baselib.misc.impl
{
	public class MiscServiceBase
	{
		public MiscServiceBase ()
		{	
		}

		public virtual INTERFACE_LANGUAGE getInterfaceLanguage()
		{
			switch(Application.systemLanguage)
			{
				case SystemLanguage.Russian:
					return INTERFACE_LANGUAGE.RUSSIAN;
				default:
					return INTERFACE_LANGUAGE.ENGLISH;
			}
		}
	}
}
