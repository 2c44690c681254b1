/*
 * Lazily creates one shared flag service, Android-backed on Android and a stub elsewhere; Awake
 * initialises it with the subclass's client, and _onVwrFlagChanged forwards incoming strings to
 * it.
 */
using UnityEngine;
using Framework;
using com.renvoto.flagsplus;

public abstract class FlagsPlus : MonoBehaviour
{
	protected FlagsPlus()
	{
	}

	protected abstract FlagsClient client();

	void Awake()
	{
		(get() as _FlagPlusServiceBase).init(client());
	}
	
	private static _FlagPlusServiceBase service = null;
	public static IFlagsPlus get()
	{
		if (null != service)
			return service;
		
		if (RuntimePlatform.Android == Application.platform)
			service = new _FlagsPlusServiceAndroid();
		else
			service = new _FlagsPlusServiceDumb();
		return service;
	}
	
	void _onVwrFlagChanged(string _str)
	{
		if(null != service)
			service._onVwrFlagChanged(_str);
	}
}
